/*
 * Answers the game's web requests inside the test process: a loopback listener acts as the proxy,
 * CONNECT tunnels end in TLS with a self-signed certificate, and only two kinds of path get a
 * body. Start runs once from Game's static constructor, and then one task per connection serves
 * requests for the life of the process. Tests change the feed answer through the static field.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

//-- The proxy that HTTP_PROXY and HTTPS_PROXY point the game's WWW at: the studio's feed over http, its banner images over https
//-- with a certificate that the file SSL_CERT_FILE names (set by tests.runsettings) trusts. Nothing reaches another host.
public static class Proxy {
	/// <summary>
	/// While this is null the feed path gets a 404.
	/// </summary>
	public static string feed;

	public static void Start () {
		var request = new CertificateRequest("CN=examplestudio.example", ECDsa.Create(), HashAlgorithmName.SHA256);
		var names = new SubjectAlternativeNameBuilder();
		names.AddDnsName("examplestudio.example");
		request.CertificateExtensions.Add(names.Build());
		// The certificate is valid from one day before now to one day after.
		var cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
		File.WriteAllText(Environment.GetEnvironmentVariable("SSL_CERT_FILE"), cert.ExportCertificatePem());
		// Port 0 lets the OS pick a free port, which is read back for the proxy address.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		Environment.SetEnvironmentVariable("HTTP_PROXY", address);
		Environment.SetEnvironmentVariable("HTTPS_PROXY", address);
		Task.Run(async () => {
			while (true) {
				var client = await listener.AcceptTcpClientAsync();
				// Each connection is served on its own task, so a slow client does not hold up the
				// accept loop.
				_ = Task.Run(() => Serve(client, cert));
			}
		});
	}

	static void Serve (TcpClient client, X509Certificate2 cert) {
		using (client) {
			Stream s = client.GetStream();
			string head = Head(s);
			// For a tunnel the proxy replies 200, runs the TLS handshake over the same stream, and
			// then reads the real request inside the tunnel.
			if (head.StartsWith("CONNECT")) {
				s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\n\r\n"));
				var tls = new SslStream(s);
				tls.AuthenticateAsServer(cert);
				s = tls;
				head = Head(s);
			}
			// The path is the request line's second token; for a plain proxied request this is an
			// absolute URL, which EndsWith still matches.
			string path = head.Split(' ')[1];
			byte[] body = path.EndsWith("mg.xml") && feed != null ? Encoding.UTF8.GetBytes(feed) : path.EndsWith("Banner.jpg") ? new byte[] { 1, 2, 3 } : null;
			// The close header and the using block end the connection after each reply.
			s.Write(Encoding.ASCII.GetBytes((body != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + (body?.Length ?? 0) + "\r\nConnection: close\r\n\r\n"));
			if (body != null) s.Write(body);
		}
	}

	static string Head (Stream s) {
		var head = new StringBuilder();
		// Reads one byte at a time until the blank line that ends the headers, or until the stream
		// ends.
		while (!head.ToString().EndsWith("\r\n\r\n")) {
			int b = s.ReadByte();
			if (b < 0) break;
			head.Append((char)b);
		}
		return head.ToString();
	}
}
