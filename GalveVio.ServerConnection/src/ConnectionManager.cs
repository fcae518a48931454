/*
 * Sends an HTTP GET to the given operation string and deserializes the JSON body into the
 * requested type. It returns the type's default value instead of throwing when the request fails
 * or the body can't be parsed.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace GalveVio.ServerConnection.Managers
{
    public class ConnectionManager : IConnectionManager
    {
        public ConnectionManager()
        {
        }

        public async Task<T> Get<T>(string operation)
        {
            // The format only copies the operation through, so the operation string is the full
            // request address.
            var currentOperation = string.Format("{0}", operation);
            var response = await GetQuery<T>(currentOperation);
            return response;
        }

        async Task<T> GetQuery<T>(string currentOperation)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(currentOperation);
                    if (response.IsSuccessStatusCode)
                    {
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    }
                    // A non-success status returns the same default(T) as an exception, so callers
                    // can't tell the two apart.
                    return default(T);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
