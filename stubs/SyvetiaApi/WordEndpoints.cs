// Stand-in for the Syvetia web API: the endpoints owned by the Word-start helper (only that part edits this file).
namespace SyvetiaApi
{
    public static class WordEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
        }
    }
}
