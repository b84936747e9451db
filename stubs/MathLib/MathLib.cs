// Stand-in for the game's math library namespace, which the files import and use nothing of.
namespace MathLib
{
}
