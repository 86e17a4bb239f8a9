// Writes the XACT files the game opens (avalonSounds.xgs, Wave Bank.xwb, Sound Bank.xsb) into the folder given as
// argument, in the format MonoGame's AudioEngine, WaveBank and SoundBank read: one category "Default", one silent
// wave (0.1 s, PCM 16-bit mono 22050 Hz) and a simple cue playing it for each cue name the game asks for.
// No tool on Linux writes XACT banks. Run: dotnet run XactBanks.cs -- <output Content folder>
using System;
using System.IO;
using System.Text;

string[] cues = { "AbsorbBullet", "achiUnlock", "ambient", "ambivalence", "ambivalenceShort", "anger", "angerShort",
    "anxiety", "anxietyShort", "apathy", "apathyShort", "beatloop", "beatloopbass", "beatvar1", "beatvar2", "blackHoleSuck",
    "boom", "Bullet", "challengefail", "ChargeSword", "Collect", "counterexpire", "denial", "denialShort", "despair",
    "despairShort", "Died", "doubt", "doubtShort", "enemyShoot", "EventDown", "EventUp", "Explode", "fear", "fearShort",
    "flameWhip", "healthRestore", "Hit", "Invincible", "lowLife", "lowtime", "ManaStock", "MultUp", "overheat", "pause",
    "rage", "rageShort", "ReflectBullet", "shadowDash", "SpecialStart", "SwordShoot", "SwordSlash", "Teleport",
    "TimeField", "timer", "title", "WeakExplode" };
const int Rate = 22050, Samples = Rate / 10, Length = Samples * 2;
byte[] bankName = Encoding.ASCII.GetBytes("Wave Bank".PadRight(64, '\0'));
byte[] cueNames = Encoding.ASCII.GetBytes(string.Join("\0", cues) + "\0");
Directory.CreateDirectory(args[0]);

// Global settings: header, then the category at 77 (no instance limit, volume 0 dB, public) and its name at 87
Write("avalonSounds.xgs", w =>
{
    w.Write(Encoding.ASCII.GetBytes("XGSF")); w.Write((short)0); w.Write((short)42); w.Write((short)0); w.Write(0L); w.Write((byte)3);
    w.Write((short)1); w.Write(new byte[12]); // 1 category; no variables, RPC curves or DSP presets
    w.Write(77); w.Write(new byte[20]); w.Write(87); w.Write(new byte[16]);
    w.Write(new byte[] { 0xff, 0, 0, 0, 0, 0, 0, 0, 0xb4, 2 });
    w.Write(Encoding.ASCII.GetBytes("Default\0"));
});

// Wave bank v46: segments (bank data, entry metadata, seek tables, entry names, wave data), bank data, one entry, samples
Write("Wave Bank.xwb", w =>
{
    w.Write(Encoding.ASCII.GetBytes("WBND")); w.Write(46); w.Write(44);
    foreach (int v in new[] { 52, 96, 148, 24, 0, 0, 0, 0, 172, Length }) w.Write(v);
    w.Write(0); w.Write(1); w.Write(bankName); w.Write(24); w.Write(0); w.Write(4); w.Write(new byte[12]);
    w.Write(Samples << 4); w.Write(1 << 2 | Rate << 5 | 2 << 23 | 1 << 31); w.Write(0); w.Write(Length); w.Write(0L);
    w.Write(new byte[Length]);
});

// Sound bank v43: header, wave bank name at 74, the one sound at 138, the simple cues at 150, then the cue names
Write("Sound Bank.xsb", w =>
{
    w.Write(Encoding.ASCII.GetBytes("SDBK")); w.Write((short)0); w.Write((short)43); w.Write((short)0); w.Write(0L); w.Write((byte)1);
    w.Write((short)cues.Length); w.Write(0); w.Write((short)cues.Length); w.Write((byte)1); w.Write((short)1);
    w.Write((short)cueNames.Length); w.Write((short)0);
    foreach (int v in new[] { 150, 0, 150 + 5 * cues.Length, 0, 0, 0, 74, 0, 0, 138 }) w.Write(v);
    w.Write(bankName);
    w.Write(new byte[] { 0, 0, 0, 0xb4, 0, 0, 0, 0, 0, 0, 0, 0 }); // simple sound: category 0, 0 dB, track 0 of bank 0
    foreach (var cue in cues) { w.Write((byte)0); w.Write(138); }
    w.Write(cueNames);
});

void Write(string file, Action<BinaryWriter> write)
{
    using var w = new BinaryWriter(File.Create(Path.Combine(args[0], file)));
    write(w);
}
