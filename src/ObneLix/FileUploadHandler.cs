/*
 * Saves uploaded prescription files under /Prescription/<uhid>/<date>/ and writes back, for each
 * posted file, the name it was saved as, or an empty string. Files are accepted only when the form
 * field "forr" is "Prescription" and the extension is in AllowedExtensions. The resolved target
 * folder must stay inside the Prescription base folder. Any exception is swallowed, ending the
 * response early.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using Daltara.Common;
using System.IO;

namespace ObneLix
{
    /// <summary>
    /// It uploads the file in tha background.
    /// </summary>
    public class FileUploadHandler : IHttpHandler
    {
        /// <summary>
        /// Compared against the lower-cased extension, so ".PDF" matches ".pdf".
        /// </summary>
        private static readonly string[] AllowedExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".pdf", ".doc", ".docx" };

        /// <summary>
        /// This is the process method of the http handler.
        /// </summary>
        /// <param name="context">HttpContext object</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            // This method is invoked whenever there is a need to handle file upload

            try
            {
                if (context.Request.Files.Count > 0)
                {
                    HttpFileCollection files = context.Request.Files;
                    // forr and uhid are form fields read on each pass, so every file in one
                    // request lands in the same folder.
                    for (int i = 0; i < files.Count; i++)
                    {
                        string returnstring = "";
                        HttpPostedFile file = files[i];
                        string forr = context.Request.Form["forr"];
                        string uhid = context.Request.Form["uhid"];
                        string cdate;
                        // The month abbreviation follows the current culture, so folder names
                        // depend on server culture.
                        cdate =  DateTime.Now.Date.ToString("dd-MMM-yyyy");
                        // Files that fail this test still reach the Write below with an empty
                        // string.
                        if (!String.IsNullOrEmpty(file.FileName) && forr == "Prescription")
                        {
                            string name = file.FileName.Substring(0, file.FileName.LastIndexOf('.'));
                            string extension = Path.GetExtension(file.FileName);
                            bool allowedExtension = Array.IndexOf(AllowedExtensions, extension.ToLowerInvariant()) >= 0;

                            // Only letters, digits and underscores survive, and the original
                            // extension is added back unchanged: "my scan (1).PDF" becomes
                            // "myscan1.PDF".
                            returnstring = Regex.Replace(name, "[^a-zA-Z0-9_]+", String.Empty);
                            returnstring = returnstring + extension;

                            // A trailing separator is added so the StartsWith test matches a whole
                            // folder; without it a sibling such as "Prescription2" would pass.
                            string basePath = Path.GetFullPath(HttpContext.Current.Server.MapPath("/Prescription/"));
                            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                basePath += Path.DirectorySeparatorChar;
                            }
                            string path = basePath + uhid + "/" + cdate + "/";
                            // GetFullPath resolves any ".." in uhid, so the check below sees the
                            // real target folder.
                            string fullPath = Path.GetFullPath(path);
                            if (allowedExtension && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                            {
                          if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                            string absPath = string.Format("{0}/{1}", path, returnstring);
                            file.SaveAs(absPath);
                            }
                            else
                            {
                                // A rejected file reports an empty name and nothing is written to
                                // disk.
                                returnstring = String.Empty;
                            }
                        }
                        // Results for all files are written with no separator between them.
                        context.Response.Write(returnstring);
                    }
                }
            }
            catch (Exception ex)
            {
                // Do Nothing.
            }
        }

        /// <summary>
        /// Signifies the reusability of the handler.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // With false, ASP.NET does not reuse this handler instance for later requests.
                return false;
            }
        }
    }
}
