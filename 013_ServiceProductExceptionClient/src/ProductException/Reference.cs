namespace Service.ProductException.Client.ProductException {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    public delegate void LogProductExceptionCompletedEventHandler(object sender, LogProductExceptionCompletedEventArgs e);
}
