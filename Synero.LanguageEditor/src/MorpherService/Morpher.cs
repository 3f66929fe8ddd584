/*
 * A SOAP client for a declension service. The constructor finds the service address in the config
 * file of the current application domain, and GetForms sends one word through the base class's
 * synchronous Invoke. The three AsyncCompletedEventArgs classes carry the outcome of asynchronous
 * calls. Only GetFormsCompletedEventArgs holds a result, and reading it first rethrows the call's
 * error or cancellation.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Synero.LanguageEditor.MorpherService
{
    /// <summary>
    /// SOAP proxy of the Russian declension service; its address is the appSettings entry
    /// "MorpherServiceUrl" of the program's config file.
    /// </summary>
    [WebServiceBinding(Name = "MorpherSoap", Namespace = Morpher.ServiceNamespace)]
    public class Morpher : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used both for the binding and to build the SOAPAction, so GetForms is sent with the
        /// action of this namespace followed by "GetForms".
        /// </summary>
        public const string ServiceNamespace = "http://morpher.ru/";

        public Morpher()
        {
            // The config file of the application domain: the program's, or the test assembly's.
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            // The map makes ConfigurationManager read the named file rather than the running exe's
            // default, and ConfigurationUserLevel.None leaves out per-user settings.
            KeyValueConfigurationElement url = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings["MorpherServiceUrl"];
            // A missing key leaves Url null, and no default address is put in its place.
            Url = url == null ? null : url.Value;
        }

        /// <summary>
        /// The five oblique cases of a word: genitive, dative, accusative, instrumental and
        /// prepositional.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "GetForms", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
            Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string[] GetForms(string s)
        {
            // Invoke finds this method by name, sends s as a wrapped literal request and returns
            // the parts of the reply; the string array is the first part.
            object[] results = Invoke("GetForms", new object[] { s });
            return (string[])results[0];
        }
    }

    public class GetFormsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetFormsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result
        {
            get
            {
                // Throws a TargetInvocationException holding the call's error, or an
                // InvalidOperationException if the call was cancelled, before results is read.
                RaiseExceptionIfNecessary();
                return (string[])results[0];
            }
        }
    }

    public class PropisRUBCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal PropisRUBCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    public class SoglasovatCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal SoglasovatCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }
}
