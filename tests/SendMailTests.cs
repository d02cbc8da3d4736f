using System;
using System.Diagnostics;
using System.Net.Mail;
using Xunit;

public class SendMailTests : IDisposable
{
    Process servidor;

    public SendMailTests() {
        ProcessStartInfo inicio = new ProcessStartInfo("dotnet", "../../../../stubs/SmtpStandIn/bin/Debug/net10.0/SmtpStandIn.dll") {
            UseShellExecute = false, RedirectStandardOutput = true };
        inicio.EnvironmentVariables["OPENSSL_CONF"] = "../../../../stubs/SmtpStandIn/openssl.cnf";
        servidor = Process.Start(inicio);
        // Blocks until the server prints its ready line, so no send races the port binding.
        Assert.Equal("listening", servidor.StandardOutput.ReadLine());
    }

    public void Dispose() {
        // Frees port 2525 for the next test's server.
        servidor.Kill();
    }

    [Fact]
    public void EnviaAoDestinoComCopiaOculta() {
        Assert.True(SendMail.DispatchEmail(new SendMail("ana@contato.example", "Ana", "rui@contato.example", "Oi", "<p>Olá</p>")));
        Assert.Equal("ana@contato.example comunicacao@contato.example", servidor.StandardOutput.ReadLine());
    }

    [Fact]
    public void EnviaAsCopias() {
        MailAddressCollection copias = new MailAddressCollection();
        copias.Add("eva@contato.example");
        SendMail.DispatchEmail(new SendMail("ana@contato.example", "Ana", "rui@contato.example", "Oi", "<p>Olá</p>", copias));
        Assert.Equal("ana@contato.example comunicacao@contato.example eva@contato.example", servidor.StandardOutput.ReadLine());
    }

    [Fact]
    public void EnderecoVazioLancaExcecao() {
        // xUnit's Throws matches the exact type, so a derived exception such as ArgumentException
        // fails this test.
        Assert.Throws<Exception>(() => SendMail.DispatchEmail(new SendMail("", "Ana", "rui@contato.example", "Oi", "<p>Olá</p>")));
    }
}
