// Stand-in for the maker's DataProvider library: SortEventArgs uses it only as a type.
namespace DataProvider
{
    /// <summary>
    /// 排序条件。
    /// </summary>
    public class SortCondition
    {
    }
}
