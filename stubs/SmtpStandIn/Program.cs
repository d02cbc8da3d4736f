// Stand-in SMTP server for SendMail, trusted by Mono through cert-sync --user: prints each message's recipients, then its text.
// Mono's SmtpClient speaks TLS 1.0, which OpenSSL 3 refuses: start it with OPENSSL_CONF=stubs/SmtpStandIn/openssl.cnf.
using System.Buffers;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

var certificado = new CertificateRequest("CN=localhost,O=" + Guid.NewGuid(), RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
    .CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
File.WriteAllText("localhost.pem", certificado.ExportCertificatePem());
System.Diagnostics.Process.Start("cert-sync", "--quiet --user localhost.pem").WaitForExit();
var opcoes = new SmtpServerOptionsBuilder()
    .Endpoint(e => e.Port(2525).Certificate(certificado).SupportedSslProtocols(SslProtocols.None).AuthenticationRequired())
    .Build();
var servicos = new SmtpServer.ComponentModel.ServiceProvider();
servicos.Add(new Caixa());
// Only this fixed user name and password authenticate.
servicos.Add(new DelegatingUserAuthenticator((usuario, senha) => usuario == "servidores@mailhost.example" && senha == "SMTP_PASSWORD"));
var servidor = new SmtpServer.SmtpServer(opcoes, servicos).StartAsync(CancellationToken.None);
Console.WriteLine("listening");
await servidor;

class Caixa : MessageStore
{
    public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken) {
        // Nothing is delivered: envelope recipients, hidden copies included, print on one line
        // before the raw text.
        Console.WriteLine(string.Join(" ", transaction.To.Select(m => m.User + "@" + m.Host)));
        Console.WriteLine(Encoding.Latin1.GetString(buffer.ToArray()));
        return Task.FromResult(SmtpResponse.Ok);
    }
}
