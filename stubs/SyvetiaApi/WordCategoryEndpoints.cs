// Stand-in for the Syvetia web API: the endpoints owned by the Word categories helper (only that part edits this file).
namespace SyvetiaApi
{
    public static class WordCategoryEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
        }
    }
}
