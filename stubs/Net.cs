// Stand-in for Microsoft.Xna.Framework.Net (XNA 3.1 networking): named only in using lines, nothing from it is used.
namespace Microsoft.Xna.Framework.Net
{
}
