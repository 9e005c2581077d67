/*
 * Command-line client that picks a WCF endpoint configuration from the URI in its first argument,
 * opens a CFdesignSvcClient and runs one operation chosen by flags: sending an e-mail with
 * attachments, printing licence summaries for a host ID, or printing a requested licence file.
 * Main owns the client and its credentials and passes it to SendEmail and RequestLicense. Those
 * helpers read their own flags through GetArgValue and IsArgPresent, then either build a failed
 * result locally or return the service's result. Every outcome ends as output on standard output,
 * either a result or "Error: " plus a message, and Main catches any exception and reports it the
 * same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using CFdesignWcfSvc;
using System.IO;
using System.Xml;

namespace CFdesignWcfClient {
    class Program {
        /// <summary>
        /// Read by GetSmtpServer through a relative path, so XmlDocument.Load resolves it against
        /// the current working directory rather than the executable's folder.
        /// </summary>
        static readonly string settingsFile = "CFdesignWcfClient.xml";

        static void Main(string[] args) {
            if (args.Length > 0) {
                CFdesignSvcClient client = null;
                try {
                    string username = String.Empty;
                    // The first argument is always taken as the endpoint URI, even if it looks
                    // like a flag. It only selects the endpoint configuration name and keys the
                    // SMTP lookup; the service address itself comes from configuration.
                    string endpointURI = args[0];
                    bool keepgoing = true;
                    client = SetupClient(endpointURI);
                    // The binding is identified by comparing its full type name as a string. The
                    // custom (http) binding takes user-name credentials from -u and -p, and that
                    // username is also sent to GetLicenses and RequestLicense; on the net.tcp
                    // binding it stays empty.
                    if (client.Endpoint.Binding.GetType().ToString() == "System.ServiceModel.Channels.CustomBinding") {
                        username = GetArgValue(args, "u");
                        string password = GetArgValue(args, "p");
                        client.ClientCredentials.UserName.UserName = username;
                        client.ClientCredentials.UserName.Password = password;
                    } else if (client.Endpoint.Binding.GetType().ToString() != "System.ServiceModel.NetTcpBinding") {
                        // Any other binding clears keepgoing, so no operation runs, though the
                        // client is still opened and closed below.
                        keepgoing = false;
                        ReportError("Unsupported Binding");
                    }
                    client.Open();
                    if (keepgoing) {
                        // Only the first matching flag runs, checked in the order -e, -licsummary,
                        // -licreq; for example, passing both -e and -licreq sends the e-mail only.
                        if (IsArgPresent(args, "e")) { // send e-mail
                            EmailResult res = SendEmail(endpointURI, args, client);
                            if (res.success) {
                                Console.WriteLine("Email Sent");
                            } else {
                                ReportError(res.errorMessage);
                            }
                        } else if (IsArgPresent(args, "licsummary")) { // retrieve summary information for unlocked configurable licenses
                            if (IsArgPresent(args, "hostid")) {
                                string hostid = GetArgValue(args, "hostid");
                                CFdesignLicense[] cfLicArr = client.GetLicenses(username, hostid);
                                if (cfLicArr != null) {
                                    if (cfLicArr.Length > 0) {
                                        string consoleOutputString = String.Empty;
                                        foreach (CFdesignLicense cfLic in cfLicArr) {
                                            // Each summary is followed by a newline, so the output
                                            // is "OK" and then one summary per line.
                                            consoleOutputString += cfLic.summaryDescription + "\n";
                                        }
                                        if (!String.IsNullOrEmpty(consoleOutputString)) {
                                            Console.WriteLine("OK\n" + consoleOutputString);
                                        } else {
                                            Console.WriteLine("Error: license array not null, but summary string empty");
                                        }
                                    } else {
                                        Console.WriteLine("No configurable licenses found");
                                    }
                                } else {
                                    Console.WriteLine("Error: null value returned for license array");
                                }
                            } else {
                                ReportError("Host ID not found");
                            }
                        } else if (IsArgPresent(args, "licreq")) { // request a license
                            // Missing -productnumbers or -hostid comes back as a failed result
                            // with a message, not an exception.
                            LicenseRequest licReq = RequestLicense(args, client, username);
                            if (licReq.success) {
                                Console.WriteLine(licReq.licenseFileText);
                            } else {
                                ReportError(licReq.errorMessage);
                            }
                        } else {
                            ReportError("No supported options given");
                        }
                    }
                    client.Close();
                } catch (Exception e) {
                    if (client != null) {
                        client.Abort();
                    }
                    // Only one level of nesting is unwrapped: when an inner exception exists, its
                    // message replaces the outer one.
                    string error = e.Message;
                    if (e.InnerException != null) {
                        error = e.InnerException.Message;
                    }
                    ReportError(error);
                }
            } else {
                ReportError("No arguments received");
            }
        }

        /// <summary>
        /// Errors go to standard output, not standard error, always prefixed with "Error: ".
        /// </summary>
        static void ReportError(string errormessage) {
            Console.WriteLine("Error: " + errormessage);
        }

        /// <summary>
        /// Product numbers are checked before the host ID, so when both are missing only the
        /// product-number message is returned.
        /// </summary>
        static LicenseRequest RequestLicense(string[] args, CFdesignSvcClient client, string username) {
            LicenseRequest licReq = new LicenseRequest();
            string productNumbersString = String.Empty;

            // check if the productnumbers parameter and value are present - these are required
            if(!IsArgPresent(args,"productnumbers")) {
                licReq.success = false;
                licReq.errorMessage = "No product number found - specify product number(s) with -productnumbers parameter";
            } else if(!IsArgPresent(args, "hostid")) {
                licReq.success = false;
                licReq.errorMessage = "No host ID found - specify host ID with -hostid parameter";
            } else {
                // hostid is required but hostname is optional
                string hostid = GetArgValue(args,"hostid");
                string hostname = String.Empty;
                if (IsArgPresent(args, "hostname")) {
                    hostname = GetArgValue(args, "hostname");
                }
                
                // we have productnumbers and hostid - go ahead and convert the productnumbers parameter to an array
                //   and make the call to the wcf service
                productNumbersString = GetArgValue(args, "productnumbers");
                // For example, "-productnumbers A,B" gives {"A","B"}; StringSplitOptions.None
                // keeps empty entries, so "A,,B" gives three entries with an empty middle one.
                string[] productNumbers = productNumbersString.Split(new string[] { "," }, StringSplitOptions.None);
                // The service's result replaces the locally built object, so success and
                // errorMessage now come from the service.
                licReq = client.RequestLicense(username, productNumbers, hostid, hostname);
            }

            return licReq;
        }

        /// <summary>
        /// Checks run in the order SMTP server, recipients, subject, body, and stop at the first
        /// failure, which becomes a locally built failed result without any service call.
        /// </summary>
        static EmailResult SendEmail(string endpointURI, string[] args, CFdesignSvcClient client) {
            EmailResult email_result = new EmailResult();

            // get the smtp server to be passed to the webservice - available from ClientSettings element
            string smtpServer = GetSmtpServer(settingsFile, endpointURI);
            if (String.IsNullOrEmpty(smtpServer)) {
                email_result.success = false;
                email_result.errorMessage = "No smtp server found - update settings.xml to add an smtp server to this endpoint";
            } else {
                // check for recipient parameter and seperate list into string array
                string[] to = null;
                string toList = GetArgValue(args, "to");
                if (!String.IsNullOrEmpty(toList)) {
                    // Recipients are separated by semicolons, so "a;b" gives two recipients and a
                    // trailing ";" adds an empty one.
                    to = toList.Split(new string[] { ";" }, StringSplitOptions.None);
                }
                if (to == null) {
                    email_result.success = false;
                    email_result.errorMessage = "No recipients given";
                } else {
                    // check for a subject - required
                    string subject = GetArgValue(args, "subject");
                    if (String.IsNullOrEmpty(subject)) {
                        email_result.success = false;
                        email_result.errorMessage = "No subject given";
                    } else {
                        // check for a body - required
                        string body = GetArgValue(args, "body");
                        if (String.IsNullOrEmpty(body)) {
                            email_result.success = false;
                            email_result.errorMessage = "No body given";
                        } else {
                            // ensure line breaks get passed along
                            body = body.Replace("\\n", "\n");

                            // is the body html? if no value is given, default to false
                            bool isBodyHtml = false;
                            string htmlValue = GetArgValue(args, "html");
                            // Only "true" in any letter case turns HTML on; any other value or a
                            // missing flag leaves it false.
                            if (!String.IsNullOrEmpty(htmlValue) && htmlValue.ToLower() == "true") {
                                isBodyHtml = true;
                            }

                            // parse out any attachments and convert them to bytes and push them into the attachments array for the service call
                            List<EmailAttachment> attachments_list = new List<EmailAttachment>();
                            EmailAttachment[] attachments = null;
                            byte[] bytes = null;
                            string attachments_string = GetArgValue(args, "attachments");
                            if (!String.IsNullOrEmpty(attachments_string)) {
                                string[] attachments_arr = attachments_string.Split(new string[] { "," }, StringSplitOptions.None);
                                foreach (string attachment_file_path in attachments_arr) {
                                    // Paths are separated by commas. FileMode.Open throws if a
                                    // path does not exist, and that exception reaches Main's
                                    // catch, so no e-mail is sent at all.
                                    FileStream fileStream = new FileStream(attachment_file_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                    // 3145728 bytes is 3 × 1024 × 1024, so a file of exactly that
                                    // size is still attached.
                                    if (fileStream.Length <= 3145728) {
                                        bytes = new byte[fileStream.Length];
                                        fileStream.Read(bytes, 0, (int)fileStream.Length);
                                        EmailAttachment attachment = new EmailAttachment();
                                        attachment.binaryContent = bytes;
                                        attachment.fileName = Path.GetFileName(attachment_file_path);
                                        attachments_list.Add(attachment);
                                    } else {
                                        // An oversized file is not attached; a note naming its
                                        // full path is appended to the body instead, so the
                                        // recipients see it and the send can still succeed.
                                        body += "\n\n[File \"" + attachment_file_path + "\" could not be attached because it exceeds 3mb size limit]";
                                    }
                                    fileStream.Close();
                                }
                            }
                            // attachments stays null when no file was read, so the service
                            // receives null rather than an empty array.
                            if (attachments_list.Count > 0) {
                                attachments = new EmailAttachment[attachments_list.Count];
                                for (int i = 0; i < attachments_list.Count; i++) {
                                    attachments[i] = attachments_list[i];
                                }
                            }

                            // finally, toss all the data over to the WCF service for sending
                            email_result = client.SendEmail(to, subject, isBodyHtml, body, smtpServer, attachments);
                        }
                    }
                }
            }
            return email_result;
        }

        static CFdesignSvcClient SetupClient(string endpointURI) {
            string endpoint = String.Empty;
            if (endpointURI.ToLower().StartsWith("http")) {
                endpoint = "CustomBinding_ICFdesignSvc";
            } else if (endpointURI.ToLower().StartsWith("net.tcp")) {
                endpoint = "NetTcpBinding_ICFdesignSvc";
            }
            // The string passed here is an endpoint configuration name, not an address.
            CFdesignSvcClient client = new CFdesignSvcClient(endpoint);
            return client;
        }

        static string GetSmtpServer(string settingsFile, string uri) {
            string smtpServer = String.Empty;
            try {
                XmlDocument xmlDoc = new XmlDocument();
                // With XmlResolver set to null, Load does not fetch external resources such as a
                // referenced DTD.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(settingsFile);
                // GetElementsByTagName finds endpoint elements at any depth. If several endpoints
                // match or an endpoint has several smtpServer children, the last match wins.
                XmlNodeList endpointNodeList = xmlDoc.GetElementsByTagName("endpoint");
                foreach (XmlNode endpointNode in endpointNodeList) {
                    // The URI comparison ignores case. An endpoint element without a uri attribute
                    // makes this line throw, and the catch then returns empty for the whole
                    // lookup.
                    if (!String.IsNullOrEmpty(endpointNode.Attributes["uri"].Value) && endpointNode.Attributes["uri"].Value.ToLower() == uri.ToLower()) {
                        foreach (XmlNode grandchildNode in endpointNode.ChildNodes) {
                            if (grandchildNode.Name == "smtpServer") {
                                smtpServer = grandchildNode.InnerText;
                            }
                        }
                    }
                }
            } catch (Exception) { // ignore errors, just return String.Empty
                // A missing file, malformed XML or any other failure returns empty, which
                // SendEmail reports as no SMTP server.
                smtpServer = String.Empty;
            }
            return smtpServer;
        }

        static string GetKeyPassword() {
            return "<KEY_PASSWORD>";
        }

        /// <summary>
        /// A flag starts with "-" or "/" and matches case-insensitively; its value is the next
        /// argument. The loop does not stop at the first match, so "-to a -to b" returns "b". The
        /// result is null when the flag is absent or is the last argument, because args[i + 1] then
        /// throws and the catch sets null.
        /// </summary>
        private static string GetArgValue(string[] args, string getArg) {
            string ret = null;
            try {
                if (args != null && args.Length > 0) {
                    for (int i = 0; i < args.Length; i++) {
                        if (args[i].StartsWith("-", StringComparison.Ordinal) || args[i].StartsWith("/", StringComparison.Ordinal)) {
                            if (args[i].Substring(1).ToLower() == getArg.ToLower()) {
                                ret = args[i + 1];
                            }
                        }
                    }
                }
            } catch {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Uses the same flag matching as GetArgValue but only tests presence, so a switch such as
        /// "-e" needs no value after it.
        /// </summary>
        private static bool IsArgPresent(string[] args, string getArg) {
            bool ret = false;
            try {
                if (args != null && args.Length > 0) {
                    for (int i = 0; i < args.Length; i++) {
                        if (args[i].StartsWith("-", StringComparison.Ordinal) || args[i].StartsWith("/", StringComparison.Ordinal)) {
                            if (args[i].Substring(1).ToLower() == getArg.ToLower()) {
                                ret = true;
                            }
                        }
                    }
                }
            } catch {
                ret = false;
            }
            return ret;
        }
    }
}
