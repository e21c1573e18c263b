// Stand-in for the Syvetia web API: the endpoints owned by the Project-start helper (only that part edits this file).
namespace SyvetiaApi
{
    public static class ProjectEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
        }
    }
}
