/*
 * Four sequential codes, 0 to 3, each naming a difference state.
 */
namespace BussinessRule
{
    public enum Diff
    {
        No_Diff = 0,
        New = 1,
        Diff = 2,
        Not_Exist = 3
    }
}
