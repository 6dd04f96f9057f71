using Newtonsoft.Json.Linq;

namespace Talnoren {
    class NativeInformation : IInformationBackend {
        public NativeInformation () {

        }

        /// <summary>
        /// Refreshes the offer label and expiry date of the signed-in account from the service.
        /// </summary>
        public virtual void UpdateInformation () {
            // The stored token is sent as the Authorization header value as it is, with no scheme
            // prefix.
            var request = Util.CreateHttp(GlobalVariable.Domain + "userInformation");
            request.Method = "POST";
            request.Headers.Add(System.Net.HttpRequestHeader.Authorization, GlobalVariable.DbCtrl.GetToken());

            JObject jsonResponse = Util.JsonResponseOf(request);
            // The fields may come wrapped in "result" or at the top level; both read alike below.
            if (jsonResponse.ContainsKey("result")) {
                jsonResponse = jsonResponse.GetValue("result").ToObject<JObject>();
            }

            // GetValue gives null for a missing field, so an answer without it throws here.
            GlobalVariable.DbCtrl.SetOfferLabel(jsonResponse.GetValue("offre").ToString());
            GlobalVariable.DbCtrl.SetLastExpiryDate(jsonResponse.GetValue("date_expiration").ToString());
        }
    }
}
