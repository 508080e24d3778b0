/*
 * Downloads PDFs over HTTP with a bearer token and saves them to the user's documents folder,
 * returning the saved path or null. Both public methods run their work on a thread-pool thread
 * through Task.Run. Each builds a URL and a token, then hands off to DocumentRequest, which
 * performs the GET and writes the bytes to disk. The paystub path takes a ready URL and decrypts
 * the stored access token first. The document path builds its URL from configuration and the
 * selected client and passes the stored token unchanged.
 */
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using BrideLor.Configuration;
using RestSharp;
using RestSharp.Extensions;

namespace BrideLor
{
    public static class DocumentHelper
    {
        public static async Task<string> DownloadPaystubPDF(string pdfUrl)
        {
            return await Task.Run(() =>
            {
                if (!string.IsNullOrEmpty(pdfUrl))
                {
                    // Rewrites one host name in the URL before the request; URLs with any other
                    // host pass through unchanged.
                    pdfUrl = pdfUrl.Replace("docs-internal.dev.example", "docs-proxy.example");

                    // Get the name of the PDF
                    var pdfNameArr = pdfUrl.Split('/');
                    // The name is the last '/' segment: "a/b/stub" splits into three parts and
                    // gives "stub", which is later saved as "stub.pdf". A URL with no '/' splits
                    // into one part and falls back to "InvalidPDF".
                    string pdfName = pdfNameArr.Length > 1 ? pdfNameArr[pdfNameArr.Length - 1] : "InvalidPDF";


                    string authToken = Util.Instance
                                           .DecryptToken(Util.Instance.AuthResult.Access_Token.AccessToken);


                    return DocumentRequest(pdfUrl, authToken, pdfName);
                }
                // A null or empty URL skips the request, and the task returns null, the same
                // result as a failed download.
                return null;
            });
        }

        public static async Task<string> DownloadDocumentPDF(Document document)
        {
            return await Task.Run(() =>
            {
                if (document != null)
                {
                    string pdfUrl = string.Empty;

                    // Internal users are sent to a separate base URL from AppConfiguration.
                    string baseUrl = Util.Instance.IsInternalUser
                        ? AppConfiguration.Instance.InternalBaseUrl
                        : AppConfiguration.Instance.BaseUrl;

                    // File-store documents are addressed by their file-store id and all others by
                    // PerformDocumentId. The same flag is sent as the isInFileStore query value.
                    string documentId = document.IsFileStoreDocument
                        ? document.FileStoreDocument.FileStoreFileId
                        : document.PerformDocumentId;

                    int clientID = Util.Instance.SelectedClient.ClientId;

                    long employeeID;
                    // Reading Value on an empty Nullable throws InvalidOperationException. Nothing
                    // here catches it, so the exception surfaces from the awaited task.
                    employeeID = Util.Instance.SelectedClient.EmployeeUid.Value;


                    // The bool is written into the URL as "True" or "False", for example
                    // "...?isInFileStore=True".
                    pdfUrl = $"{baseUrl}/mobilehrservice/api/v1/clients/{clientID}/employees/{employeeID}/documentId/{documentId}?isInFileStore={document.IsFileStoreDocument}";

                    string authToken = Util.Instance.AuthResult.Access_Token.AccessToken;

                    return DocumentRequest(pdfUrl, authToken, document.Name);
                }
                return null;
            });
        }

        static string DocumentRequest(string pdfUrl, string authToken, string documentName)
        {
            try
            {
                // Spaces become underscores, so "Pay Stub" is saved as "Pay_Stub.pdf". A null name
                // throws here, is caught below and yields null.
                documentName = documentName.Replace(" ", "_");

                var client = new RestClient(pdfUrl);
                var request = new RestRequest(Method.GET);

                string tokenString = $"Bearer {authToken}";

                request.AddHeader("Authorization", tokenString);

                // Execute blocks until the response arrives, which is why both callers run this
                // method inside Task.Run.
                IRestResponse response = client.Execute(request);

                // The target path depends only on the name, so downloading the same document again
                // overwrites the earlier file.
                string fileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), $"{documentName}.pdf");

                // Only a 200 response is saved. Any other status, including other 2xx codes,
                // returns null without being logged.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    response.RawBytes.SaveAs(fileName);
                    return fileName;
                }

                return null;
            }
            catch (System.Exception ex)
            {
                // Network, file and null errors are all reported and turned into null, so callers
                // see a failure only as a null path.
                Logger.ReportException(ex);
                return null;
            }
        }



    }
}
