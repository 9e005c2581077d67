/*
 * Stand-in for the WCF service behind ICFdesignSvc, which can't be had. It hosts the contract on the
 * endpoints in CFdesignSvc.exe.config until the process is stopped. SendEmail really sends the mail
 * through the SMTP server it is given (host or host:port); the licence operations always refuse.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace CFdesignWcfSvc
{
    /// <summary>
    /// Main opens a ServiceHost for this class, prints each configured endpoint address and then
    /// blocks forever; UploadFile keeps only the file-name part of the name it gets and writes the
    /// bytes into the temp folder, overwriting any file of that name.
    /// </summary>
    public class CFdesignSvc : ICFdesignSvc
    {
        static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(CFdesignSvc));
            host.Open();
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("Listening on " + endpoint.Address);
            }
            Thread.Sleep(Timeout.Infinite);
        }

        public EmailResult SendEmail(string[] to, string subject, bool isBodyHtml, string body, string smtpServer, EmailAttachment[] attachments)
        {
            EmailResult result = new EmailResult();
            try
            {
                string[] hostPort = smtpServer.Split(':');
                using (SmtpClient smtp = new SmtpClient(hostPort[0], hostPort.Length > 1 ? int.Parse(hostPort[1]) : 25))
                using (MailMessage mail = new MailMessage())
                {
                    foreach (string address in to)
                    {
                        mail.To.Add(address);
                    }
                    mail.Subject = subject;
                    mail.Body = body;
                    mail.IsBodyHtml = isBodyHtml;
                    if (attachments != null)
                    {
                        foreach (EmailAttachment attachment in attachments)
                        {
                            mail.Attachments.Add(new Attachment(new MemoryStream(attachment.binaryContent), attachment.fileName));
                        }
                    }
                    smtp.Send(mail);
                }
                result.success = true;
            }
            catch (Exception e)
            {
                result.success = false;
                result.errorMessage = e.Message;
            }
            return result;
        }

        public FileUploadResult UploadFile(byte[] filebytes, string filename)
        {
            File.WriteAllBytes(Path.Combine(Path.GetTempPath(), Path.GetFileName(filename)), filebytes);
            return new FileUploadResult { success = true };
        }

        public CFdesignLicense[] GetLicenses(string username, string hostID)
        {
            throw new FaultException("Licence summaries refused: this service grants no licences");
        }

        public LicenseRequest RequestLicense(string username, string[] productNumbers, string hostID, string hostName)
        {
            return new LicenseRequest { success = false, errorMessage = "Licence request refused: this service grants no licences" };
        }
    }
}
