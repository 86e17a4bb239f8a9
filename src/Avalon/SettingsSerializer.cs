/*
 * Saves and loads the game's persistent data as XML through the XNA storage API, and reads
 * GameConstants from an ordinary file path. Saving opens the storage-device selector
 * asynchronously and writes Game1.currGameSetting from its callback. Loading passes the selector's
 * IAsyncResult straight to the reader, so the call waits for the player's choice. Both paths share
 * the static device field, and neither does any work while the Guide is already visible. A load
 * returns null when there is no device, the device is disconnected or the save file is missing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace Avalon
{
    public static class SettingsSerializer
    {
#region storage variables
        // The StorageDevice is obtained by the asynchronous BeginShowStorageDeviceSelector method call.
        private static StorageDevice device;
        // The userState is an object containing information about the requested operation.
        private static object stateobj;
        /// <summary>
        /// Written by DoLoadSaveGameXB360 and returned by LoadSaveData; it is reset to null at the
        /// start of every load, so a failed read cannot return an earlier result.
        /// </summary>
        private static SaveData savedData;
#endregion

#region other groups
        /// <summary>
        /// Returns at once; the file is written later, in the selector callback, and nothing
        /// happens if the Guide is showing.
        /// </summary>
        public static void SaveSaveData(string filename, SaveData saveData)
        {
            if (!Guide.IsVisible)
            {
                device = null;
                stateobj = "GetDevice for Saving game";
                Guide.BeginShowStorageDeviceSelector(Game1.controllingPlayer, DoSaveSaveGameXB360, stateobj);
            }
        }

        private static void DoSaveSaveGameXB360(IAsyncResult result)
        {
            // Runs once the player has chosen; a cancelled choice returns a null device, and then
            // nothing is written.
            device = Guide.EndShowStorageDeviceSelector(result);
            if (device != null && device.IsConnected)
            {
                StorageContainer container = device.OpenContainer(Game1.currGameConstantsSetting.XBoxContainerName);
                string filePath = Path.Combine(container.Path, Game1.currGameConstantsSetting.SaveDataFileName);
                // FileMode.Create replaces any existing save, and the whole Game1.currGameSetting
                // object is serialized.
                FileStream stream = File.Open(filePath, FileMode.Create);
                XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                serializer.Serialize(stream, Game1.currGameSetting);
                stream.Close();
                container.Dispose();
            }
        }

        public static SaveData LoadSaveData(string filename)
        {
            if (!Guide.IsVisible)
            {
                savedData = null;
                device = null;
                stateobj = "GetDevice for Loading game";
                // EndShowStorageDeviceSelector waits for the player's choice, so the data is read before it is returned
                DoLoadSaveGameXB360(Guide.BeginShowStorageDeviceSelector(Game1.controllingPlayer, null, stateobj));
                return savedData;
            }
            else
            {
                savedData = null;
                return savedData;
            }
        }

        private static void DoLoadSaveGameXB360(IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);
            if (device != null && device.IsConnected)
            {
                StorageContainer container = device.OpenContainer(Game1.currGameConstantsSetting.XBoxContainerName);
                string filePath = Path.Combine(container.Path, Game1.currGameConstantsSetting.SaveDataFileName);
                // A missing file is not an error: savedData stays null and the container is still
                // released.
                if (!File.Exists(filePath))
                {
                    savedData = null;
                    container.Dispose();
                    return;
                }
                FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                savedData = (SaveData)serializer.Deserialize(XmlReader.Create(stream));
                stream.Close();
                container.Dispose();
            }
        }
#endregion

#region constants group
       /// <summary>
       /// Reads from an ordinary file path rather than a storage container and returns null if the
       /// file does not exist; malformed XML surfaces as an exception from XmlSerializer.
       /// </summary>
       public static GameConstants LoadGameConstants(string filename)
        {
            GameConstants constants = null;
            // Open the file
            if(!File.Exists(filename))
                return constants;
            using (FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read))
            {
                // Read its contents
                StreamReader reader = new StreamReader(fs);
                string xml = reader.ReadToEnd();
                // Deserialize the constants
                constants = DeserializeGameConstants(xml);
            }

            return constants;
        }
#endregion

#region deserializers
        /// <summary>
        /// Parses a SaveData object from XML text already held in memory.
        /// </summary>
        private static SaveData DeserializeSaveData(string xml)
        {
            // Deserialize the settings
            SaveData data = null;
            using (StringReader sr = new StringReader(xml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                data = (SaveData)serializer.Deserialize(XmlReader.Create(sr));
            }
            return data;
        }

        private static GameConstants DeserializeGameConstants(string xml)
        {
            // Deserialize the GameConstants
            GameConstants constants = null;
            using (StringReader sr = new StringReader(xml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GameConstants));
                constants = (GameConstants)serializer.Deserialize(XmlReader.Create(sr));
            }
            return constants;
        }
#endregion
    }
}
