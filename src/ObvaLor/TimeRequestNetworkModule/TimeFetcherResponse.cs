/*
 * Success response type that adds one string field, data.
 */
using Newtonsoft.Json;


namespace ObvaLor.TimeRequestNetworkModule
{
    public class TimeFetcherResponse : SuccessResponse
    {
        public string data;
    }
}
