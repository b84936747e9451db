// Stand-in for the game's script facade namespace, which the files import and use nothing of.
namespace ScriptFacade
{
}
