// Stand-in for the GameSparks client SDK: requests and responses. A request is a GSObject whose
// "@class" names its type; Send hands it to the server stand-in (GSServerStandIn), and the
// response comes back on a later frame, on the main thread, as the SDK does in Unity.
using System;

namespace GameSparks.Core
{
    public class GSRequest : GSObject
    {
        public GSRequest(string requestType) : base(requestType)
        {
        }
    }

    public abstract class GSTypedRequest<ConcreteRequest, ResponseType>
        where ConcreteRequest : GSTypedRequest<ConcreteRequest, ResponseType>
        where ResponseType : GSTypedResponse
    {
        protected GSRequest request;

        public GSTypedRequest(string requestType)
        {
            request = new GSRequest(requestType);
        }

        protected abstract GSTypedResponse BuildResponse(GSObject response);

        /// <summary>
        /// Sends the request; the callback gets the response, with HasErrors set when the server
        /// answered with an error.
        /// </summary>
        public void Send(Action<ResponseType> callback)
        {
            GSServerStandIn.Send(request, response =>
            {
                if (callback != null)
                {
                    callback((ResponseType)BuildResponse(response));
                }
            });
        }
    }

    public class GSTypedResponse
    {
        protected GSData response;

        public GSTypedResponse(GSData response)
        {
            this.response = response ?? new GSData();
        }

        public bool HasErrors
        {
            get { return response.ContainsKey("error"); }
        }

        public GSData Errors
        {
            get
            {
                if (!HasErrors)
                {
                    return null;
                }
                // An error given as a plain value is wrapped, so Errors.JSON always reads.
                return response.GetGSData("error") ?? new GSData(new System.Collections.Generic.Dictionary<string, object>
                {
                    { "error", response.BaseData["error"] }
                });
            }
        }

        public string JSONString
        {
            get { return response.JSON; }
        }
    }
}
