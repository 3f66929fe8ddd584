#pragma warning disable 1591

namespace Synero.LanguageEditor.MorpherService {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetFormsCompletedEventHandler(object sender, GetFormsCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void PropisRUBCompletedEventHandler(object sender, PropisRUBCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SoglasovatCompletedEventHandler(object sender, SoglasovatCompletedEventArgs e);
}

#pragma warning restore 1591
