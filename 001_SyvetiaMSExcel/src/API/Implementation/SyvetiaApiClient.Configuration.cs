using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.MSExcel.Models;
using RestSharp;

namespace Syvetia.MSExcel.API.Implementation
{
    public partial class SyvetiaApiClient
    {
        /// <summary>
        /// Sends the configurations as the JSON text that GetDefaultConfiguration reads back, written
        /// with Newtonsoft as it is read there.
        /// </summary>
        public async Task SaveDefaultConfiguration(List<ExcelWorksheetConfiguration> configuration)
        {
            var client = this.PrepareClient();
            var req = this.PrepareRequest("excel/configuration", method: Method.Post)
                .AddStringBody(Newtonsoft.Json.JsonConvert.SerializeObject(configuration), DataFormat.Json);

            var response = await client.ExecuteAsync(req).ConfigureAwait(false);
            this.CheckForFailedResponse(response);
        }
    }
}
