using System;
using System.IO;
using System.Text;
using System.Net;

namespace Scoreoid
{
    /// <summary>
    /// Handles HTTP POST. Each instance runs no more than one request
    /// The POST result is passed by events to object that start request
    /// </summary>
    internal class PostRequest
    {
        #region Public methods
        /// <summary>
        /// Raised from SendRequest when building or starting the request throws, and from either
        /// callback on any exception; only SendRequest's path passes the exception along, the
        /// callbacks pass "Error" and null.
        /// </summary>
        public event EventHandler<PostEventArgs> RequestFailed; //This will fire if request failed
        /// <summary>
        /// Raised on a worker thread from FinishWebRequest with the full response body as the
        /// message, so handlers must not touch UI state directly.
        /// </summary>
        public event EventHandler<PostEventArgs> RequestSucceeded; //This will fire if request succeeded
        /// <summary>
        /// Open asynchronous HTTTP POST request
        /// </summary>
        /// <param name="uri">Adress to request</param>
        /// <param name="post_data">POST data</param>
        public void SendRequest(string uri, string post_data)
        {
            // State bundles the request and encoded body so the callbacks can reach both through
            // AsyncState.
            Data state = new Data();
            try
            {
                state.request = WebRequest.Create(uri) as HttpWebRequest;

                // One request per connection: the connection is closed after the response rather
                // than kept for reuse.
                state.request.KeepAlive = false;

                state.request.ProtocolVersion = HttpVersion.Version10;

                state.request.Method = "POST";
                // Encode the POST data        
                state.postBytes = Encoding.ASCII.GetBytes(post_data);

                // Set the content type to a FORM
                state.request.ContentType = "application/x-www-form-urlencoded";

                // and the content length
                state.request.ContentLength = state.postBytes.Length;
                
                // Returns at once; the body is written and the response read in the callbacks, so
                // success or failure is reported later through the events.
                state.request.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), state);                
            }
            catch (Exception e)
            {                
                // If WebRequest.Create threw, request is still null, so the abort below is
                // skipped.
                if (RequestFailed != null)
                    RequestFailed(this, new PostEventArgs(e.Message, e));
                if (state.request != null)
                    state.request.Abort();                
            }
        }
        #endregion

        #region Private methods, supporting [Begin/End][Get/Send]request methods
        void GetRequestStreamCallback(IAsyncResult result)
        {
            try
            {
                // The Data copy holds the same request reference, so writing through it reaches
                // the live request.
                Data state = (Data)result.AsyncState;
                // Get the stream to hold our post data
                Stream post = state.request.EndGetRequestStream(result);

                try
                {
                    // Write the data  
                    post.Write(state.postBytes, 0, state.postBytes.Length);
                }
                finally
                {
                    // The body must be fully written and the stream closed before the response can
                    // be requested; a failed write still releases the stream.
                    post.Close();
                }

                // Return response
                state.request.BeginGetResponse(new AsyncCallback(FinishWebRequest), state.request);                


            }
            catch (Exception ex)
            {
                Console.WriteLine("POST ERROR " + ex);
                if (RequestFailed != null)
                    RequestFailed(this, new PostEventArgs("Error", null));
            }
        }
                
        #endregion

        #region Private methods
        void FinishWebRequest(IAsyncResult result)
        {            
            try
            {
                // Here AsyncState is the request itself, not Data, because BeginGetResponse was
                // handed state.request.
                HttpWebRequest req=(HttpWebRequest)result.AsyncState;
                HttpWebResponse resp = req.EndGetResponse(result) as HttpWebResponse;
                StreamReader sr = new StreamReader(resp.GetResponseStream());

                string results;
                try
                {
                    results = sr.ReadToEnd();
                }
                finally
                {
                    // A failed read still releases the reader and the connection.
                    sr.Close();
                    resp.Close();
                }
                if (RequestSucceeded != null)
                    RequestSucceeded(this, new PostEventArgs(results, null));
            }
            catch
            {
                if (RequestFailed != null)
                    RequestFailed(this, new PostEventArgs("Error", null));
            }
        }
        #endregion

        /// <summary>
        /// A struct, so AsyncState holds a boxed copy; both fields are references and stay shared.
        /// </summary>
        struct Data
        {
            public byte[] postBytes;
            public HttpWebRequest request;
        }
    }
}
