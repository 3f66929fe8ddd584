// STAND-IN: the Russian declension web service that Synero.LanguageEditor's Morpher proxy calls can't
// be had here. This small program answers its SOAP GetForms call on 127.0.0.1 (port from the first
// argument, 8731 by default) with the five oblique cases made from regular Russian endings.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace MorpherService
{
    public static class Program
    {
        private const string ServiceNamespace = "http://morpher.ru/";
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8731";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Declension stand-in on http://127.0.0.1:{0}/", port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    XDocument request = XDocument.Load(context.Request.InputStream);
                    string word = request.Descendants().First(e => e.Name.LocalName == "s").Value;
                    XNamespace ns = ServiceNamespace;
                    var response = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                        new XElement(soap + "Body", new XElement(ns + "GetFormsResponse",
                            new XElement(ns + "GetFormsResult", Decline(word).Select(f => new XElement(ns + "string", f)))))));
                    reply(context, 200, response.ToString());
                }
                catch (Exception ex)
                {
                    reply(context, 500, ex.Message);
                }
            }
        }

        private static void reply(HttpListenerContext context, int status, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Genitive, dative, accusative, instrumental and prepositional of a noun with a regular
        /// ending, e.g. "заказ" gives заказа, заказу, заказ, заказом, заказе; a word with an
        /// ending it doesn't know is returned unchanged.
        /// </summary>
        public static string[] Decline(string word)
        {
            string w = word.ToLowerInvariant();
            Func<int, string> stem = cut => word.Substring(0, word.Length - cut);
            char before = w.Length > 1 ? w[w.Length - 2] : ' ';
            bool velar = "гкх".IndexOf(before) >= 0, sibilant = "жчшщц".IndexOf(before) >= 0;
            if (w.EndsWith("ия")) return forms(stem(2), "ии", "ии", "ию", "ией", "ии");
            if (w.EndsWith("ие")) return forms(stem(2), "ия", "ию", "ие", "ием", "ии");
            if (w.EndsWith("ий")) return forms(stem(2), "ия", "ию", "ий", "ием", "ии");
            if (w.EndsWith("ии")) return forms(stem(2), "ий", "иям", "ии", "иями", "иях");
            if (w.EndsWith("а")) return forms(stem(1), velar || sibilant ? "и" : "ы", "е", "у", sibilant ? "ей" : "ой", "е");
            if (w.EndsWith("я")) return forms(stem(1), "и", "е", "ю", "ей", "е");
            if (w.EndsWith("ы")) return forms(stem(1), "ов", "ам", "ы", "ами", "ах");
            if (w.EndsWith("и")) return velar ? forms(stem(1), "ов", "ам", "и", "ами", "ах")
                                      : sibilant ? forms(stem(1), "ей", "ам", "и", "ами", "ах")
                                      : forms(stem(1), "ей", "ям", "и", "ями", "ях");
            if (w.EndsWith("о")) return forms(stem(1), "а", "у", "о", "ом", "е");
            if (w.EndsWith("е")) return forms(stem(1), "я", "ю", "е", "ем", "е");
            if (w.EndsWith("й") || w.EndsWith("ь")) return forms(stem(1), "я", "ю", w.Substring(w.Length - 1), "ем", "е");
            if (w.Length > 0 && "бвгджзклмнпрстфхцчшщ".IndexOf(w[w.Length - 1]) >= 0)
                return forms(word, "а", "у", "", "жчшщц".IndexOf(w[w.Length - 1]) >= 0 ? "ем" : "ом", "е");
            return forms(word, "", "", "", "", "");
        }

        private static string[] forms(string stem, params string[] endings)
        {
            return endings.Select(e => stem + e).ToArray();
        }
    }
}
