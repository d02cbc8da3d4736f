/*
 * Sends one message with one copy address through SendMail and prints whether DispatchEmail
 * reported success.
 */
using System;
using System.Net.Mail;

class Program
{
    static void Main() {
        MailAddressCollection copias = new MailAddressCollection();
        copias.Add("eva@contato.example");
        Console.WriteLine(SendMail.DispatchEmail(new SendMail("ana@contato.example", "Ana", "rui@contato.example", "Ação", "<p>Olá</p>", copias)));
    }
}
