/*
 * Logout backend that posts the stored token to the server's logout endpoint and then resets the
 * local store.
 */
using System;

namespace Talnoren {
    class NativeLogout : ILogoutBackend {
        public NativeLogout () {

        }
        public virtual void Logout () {
            string url = GlobalVariable.Domain + "logout";

            var token = GlobalVariable.DbCtrl.GetToken();

            var request = Util.CreateHttp(url);
            request.Method = "POST";

            request.Headers.Add(System.Net.HttpRequestHeader.Authorization, token);

            try {
                Util.JsonResponseOf(request);
            } catch (Exception e) {
                Util.WriteExceptionLog(e);
            }

            GlobalVariable.DbCtrl.Reset();
        }
    }
}
