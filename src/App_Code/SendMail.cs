/*
 * Builds and sends one HTML email from the values held by a SendMail instance. Callers fill an
 * instance through either constructor, then pass it to the static DispatchEmail. That method turns
 * the recipient, reply-to address, subject, body and optional copies into a MailMessage and sends
 * it over SMTP with SSL. The sender and one blind-copy address are fixed in the dispatch code, not
 * taken from the instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Web;


public class SendMail
{
    // atributos

    public string emailDestino { get; set; }
    public string nomeDestino { get; set; }
    public string emailRemetente { get; set; }
    public string assuntoEmail { get; set; }
    public string htmMensagem { get; set; }

    public SendMail(
            string strEmaildestino, 
            string strNomedestino, 
            string strEmailremetente,
            string strAssunto,
            string strMensagem
     ) {
        this.emailDestino = strEmaildestino;
        this.nomeDestino = strNomedestino;
        this.emailRemetente = strEmailremetente;
        this.assuntoEmail = strAssunto;
        this.htmMensagem = strMensagem;
    }

    /// <summary>
    /// Optional. Only the six-argument constructor sets it, so it stays null when the five-argument
    /// constructor is used.
    /// </summary>
    public MailAddressCollection emailCopias { get; set; }

    public SendMail(
            string strEmaildestino,
            string strNomedestino,
            string strEmailremetente,
            string strAssunto,
            string strMensagem,
            MailAddressCollection arrEmailcopias
     ) {
        this.emailDestino = strEmaildestino;
        this.nomeDestino = strNomedestino;
        this.emailRemetente = strEmailremetente;
        this.assuntoEmail = strAssunto;
        this.htmMensagem = strMensagem;
        this.emailCopias = arrEmailcopias;
    }

    /// <summary>
    /// Returns true on success. Any failure surfaces as a new Exception carrying only the original
    /// message, so the method returns true or throws and never returns false.
    /// </summary>
    public static bool DispatchEmail(SendMail oDados) {
        bool enviado = true;
        try {
            // The parameterless SmtpClient reads its host and port from the application's mail
            // configuration.
            using (SmtpClient Server = new SmtpClient()) {

                MailMessage MyMail = new MailMessage();
                MyMail.From = new MailAddress("[SISTEMA] <servidores@mailhost.example>");
                MyMail.To.Add(new MailAddress(oDados.emailDestino, oDados.nomeDestino));
                
                MyMail.Bcc.Add(new MailAddress("comunicacao@contato.example", "Comunicação"));

                // Replies go to emailRemetente, while From stays the fixed system address.
                MyMail.ReplyToList.Add(new MailAddress(oDados.emailRemetente, ""));

                // Copies are added as blind copies, so the listed recipients don't see each other.
                if (oDados.emailCopias != null) {
                    if (oDados.emailCopias.Count() > 0) {
                        for (int i = 0; i < oDados.emailCopias.Count(); i++) {
                            MyMail.Bcc.Add(oDados.emailCopias[i].ToString());
                        }
                    }
                }

                MyMail.Priority = MailPriority.Normal;
                MyMail.IsBodyHtml = true;
                MyMail.Subject = oDados.assuntoEmail;
                MyMail.Body = oDados.htmMensagem.ToString();
                // Subject and body are encoded as ISO-8859-1 instead of the default encoding.
                MyMail.SubjectEncoding = Encoding.GetEncoding("ISO-8859-1");
                MyMail.BodyEncoding = Encoding.GetEncoding("ISO-8859-1");

                Server.Credentials = new NetworkCredential("servidores@mailhost.example", "SMTP_PASSWORD");
                Server.EnableSsl = true;
                Server.Send(MyMail);
            }
        } catch (Exception ex) {
            enviado = false;
            throw new Exception(ex.Message);
        }
        return enviado;
    }
}
