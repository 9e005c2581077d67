using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
    // The service stand-in and a mail server that stores each message it receives, on the ports
    // that the client's shipped configuration and settings file name.
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// A new Guid per fixture keeps messages from earlier runs out of the folder that the email
        /// test searches.
        /// </summary>
        public readonly string MailFolder = Path.Combine(Path.GetTempPath(), "CFdesignWcfClientTests-" + Guid.NewGuid());
        readonly Process service;
        readonly Process mailServer;

        public ServiceFixture()
        {
            string serviceFolder = Built.Folder("stubs/CFdesignSvc");
            service = Built.Start("mono", serviceFolder, Path.Combine(serviceFolder, "CFdesignSvc.exe"));
            // The Mailbox handler stores each received message as a file in a Maildir at
            // MailFolder, and the email test reads its new subfolder.
            mailServer = Built.Start("/usr/bin/python3", Path.GetTempPath(),
                "-m", "aiosmtpd", "-n", "-l", "127.0.0.1:2525", "-c", "aiosmtpd.handlers.Mailbox", MailFolder);
            foreach (int port in new[] { 2525, 8733, 8734 })
            {
                WaitForPort(port);
            }
        }

        static void WaitForPort(int port)
        {
            // A successful connection is closed at once and ends the wait. Up to 300 tries with
            // 100 ms sleeps give roughly 30 seconds before the TimeoutException.
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("Nothing listens on port " + port);
        }

        public void Dispose()
        {
            // Both processes are killed without waiting for them to exit, and MailFolder is left
            // on disk.
            service.Kill();
            mailServer.Kill();
        }
    }

    public class CFdesignWcfClientTests : IClassFixture<ServiceFixture>
    {
        const string Http = "http://localhost:8733/CFdesignSvc";
        const string NetTcp = "net.tcp://localhost:8734/CFdesignSvc";
        readonly ServiceFixture fixture;

        public CFdesignWcfClientTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The first argument is the service address; the rest are the client's options. The result
        /// is the client's standard output.
        /// </summary>
        static string Client(params string[] args)
        {
            return Built.Run(Built.Folder("002_CFdesignWcfClient/src/CFdesignWcfClient"), "CFdesignWcfClient.exe", args);
        }

        [Theory]
        [InlineData(Http)]
        [InlineData(NetTcp)]
        public void EmailReachesEveryRecipientWithItsAttachments(string uri)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string f1 = Path.Combine(folder, "f1.txt"), f2 = Path.Combine(folder, "f2.bin"), big = Path.Combine(folder, "big.bin");
            File.WriteAllText(f1, "first file");
            File.WriteAllBytes(f2, new byte[] { 0, 1, 2, 250 });
            // 3145729 bytes is one byte over 3 MiB (3 × 1048576 = 3145728), so this file must be
            // left out and a note about it added to the body.
            File.WriteAllBytes(big, new byte[3145729]);
            string subject = "Subject " + uri;

            // Recipients are split on ';' and attachments on ','. The C# literal "one\\ntwo" holds
            // a backslash and n, which the mail must show as a real line break, as asserted below.
            Assert.Equal("Email Sent\n", Client(uri, "-e", "-to", "a@example.com;b@example.com", "-subject", subject,
                "-body", "one\\ntwo", "-attachments", f1 + "," + f2 + "," + big));

            // The subject includes the uri, because the Http and NetTcp runs share one mailbox.
            // Single fails if that run's message is missing or arrives twice.
            string mail = Directory.GetFiles(Path.Combine(fixture.MailFolder, "new")).Select(File.ReadAllText)
                .Single(text => text.Contains("Subject: " + subject));
            // X-RcptTo is the header aiosmtpd adds with the envelope recipients, so this checks
            // that both addresses reached the server.
            Assert.Contains("X-RcptTo: a@example.com, b@example.com", mail);
            Assert.Contains("one\ntwo\n\n[File \"" + big + "\" could not be attached because it exceeds 3mb size limit]", mail);
            Assert.Contains("filename=f1.txt\n\n" + Convert.ToBase64String(File.ReadAllBytes(f1)), mail);
            Assert.Contains("filename=f2.bin\n\n" + Convert.ToBase64String(File.ReadAllBytes(f2)), mail);
            Assert.DoesNotContain("filename=big.bin", mail);
        }

        [Theory]
        [InlineData(Http)]
        [InlineData(NetTcp)]
        public void LicenceOperationsAreRefused(string uri)
        {
            // GetLicenses on the service throws a fault, while RequestLicense returns success
            // false with a message. Both must reach the client's output behind the same "Error: "
            // prefix.
            Assert.StartsWith("Error: Licence summaries refused", Client(uri, "-licsummary", "-hostid", "H"));
            Assert.StartsWith("Error: Licence request refused", Client(uri, "-licreq", "-productnumbers", "A,B", "-hostid", "H"));
        }

        /// <summary>
        /// The first value of each row is the expected output prefix and the rest are the
        /// arguments; the first row passes none at all. The row with path Unknown differs from Http
        /// only in its path, and it is the one expected to report no smtp server. Only prefixes are
        /// compared, so text after them, such as the missing file's path, may vary.
        /// </summary>
        [Theory]
        [InlineData("Error: No arguments received")]
        [InlineData("Error: No supported options given", Http)]
        [InlineData("Error: Client endpoint configuration ''", "ftp://localhost/CFdesignSvc", "-e")]
        [InlineData("Error: Host ID not found", Http, "-licsummary")]
        [InlineData("Error: No product number found", Http, "-licreq", "-hostid", "H")]
        [InlineData("Error: No host ID found", Http, "-licreq", "-productnumbers", "A,B")]
        [InlineData("Error: No smtp server found", "http://localhost:8733/Unknown", "-e", "-to", "a@example.com", "-subject", "S", "-body", "B")]
        [InlineData("Error: No recipients given", NetTcp, "-e", "-subject", "S", "-body", "B")]
        [InlineData("Error: No subject given", NetTcp, "-e", "-to", "a@example.com", "-body", "B")]
        [InlineData("Error: No body given", NetTcp, "-e", "-to", "a@example.com", "-subject", "S")]
        [InlineData("Error: Could not find file", NetTcp, "-e", "-to", "a@example.com", "-subject", "S", "-body", "B", "-attachments", "no-such-file")]
        public void MissingPiecesAreReported(string expected, params string[] args)
        {
            Assert.StartsWith(expected, Client(args));
        }
    }
}
