// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (the Xbox LIVE sign-in services),
// which MonoGame does not have. The game's files only name the namespace and call nothing in it,
// so it is declared empty here.
namespace Microsoft.Xna.Framework.GamerServices
{
}
