// Stand-in for the ORM runtime, which cannot be had here.
namespace Telerik.OpenAccess
{
    public abstract class OpenAccessContext
    {
        protected OpenAccessContext()
        {
        }
    }
}
