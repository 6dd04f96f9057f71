using Newtonsoft.Json.Linq;

namespace Talnoren {
    class NativeLogin : ILoginBackend {
        public NativeLogin () {

        }

        public virtual void Register () {
            System.Diagnostics.Process.Start("https://www2.fileshare.example/inscription");
        }

        public virtual void Help () {
            System.Diagnostics.Process.Start("https://www2.fileshare.example/aide");
        }

        public virtual void ForgetPassword (string __password) {
            System.Diagnostics.Process.Start("https://www2.fileshare.example/mot-de-passe-oublie");
        }

        public virtual void LoginWith (string __username, string __password) {
            var request = Util.CreateHttp(GlobalVariable.Domain + "login");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // RenderTo opens the request stream, after which headers can no longer change, so
            // Method and ContentType are set first.
            new Util.RequestParam()
                .AddParam("email", __username)
                .AddParam("password", __password)
                .RenderTo(request);

            // A refused sign-in throws with the service's message, so nothing below is kept.
            JObject jsonResponse = Util.JsonResponseOf(request);
            // The fields may come wrapped in "result" or at the top level; both read alike below.
            if (jsonResponse.ContainsKey("result")) {
                jsonResponse = jsonResponse.GetValue("result").ToObject<JObject>();
            }

            IDbCtrl dbCtrl = GlobalVariable.DbCtrl;
            // A missing or non-numeric field throws partway through these setters; the values
            // already set stay, but Save is not reached.
            dbCtrl.SetUsername(__username);
            dbCtrl.SetClientId(jsonResponse.GetValue("id_client").ToObject<int>());
            dbCtrl.SetUserId(jsonResponse.GetValue("id_user").ToObject<int>());
            dbCtrl.SetOfferLabel(jsonResponse.GetValue("offre").ToString());
            dbCtrl.SetLastExpiryDate(jsonResponse.GetValue("date_expiration").ToString());
            dbCtrl.SetToken(jsonResponse.GetValue("token_user").ToString());
            dbCtrl.Save();
        }
    }
}
