// Stand-in for the Syvetia web API: the endpoints owned by the Project-sync helper (only that part edits this file).
namespace SyvetiaApi
{
    public static class ProjectSyncEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
        }
    }
}
