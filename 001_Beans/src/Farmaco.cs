/*
 * Declares an internal type with only an empty constructor and no state.
 */
namespace Beans
{
    class Farmaco
    {
        public Farmaco() { }
    }
}
