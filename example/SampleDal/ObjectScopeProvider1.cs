/*
 * An empty class that only implements IObjectScopeProvider.
 */
namespace SampleDal
{
    public class ObjectScopeProvider1 : Telerik.OpenAccess.Util.IObjectScopeProvider
    {
    }
}
