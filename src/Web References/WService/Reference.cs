/*
 * Calls the SharePoint Lists SOAP service to apply a batch of list-item changes, sending a list
 * name and an XML updates node and returning the service's XML reply.
 */
namespace ImportICalendar.WService {
    [global::System.Web.Services.WebServiceBindingAttribute(Namespace="http://schemas.microsoft.com/sharepoint/soap/")]
    public partial class Lists : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Lists() {
            // The endpoint address is read from application settings and can be reassigned through
            // Url before calling.
            this.Url = global::ImportICalendar.Properties.Settings.Default.ImportICalendar_WService_Lists;
        }
        
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/UpdateListItems")]
        public global::System.Xml.XmlNode UpdateListItems(string listName, global::System.Xml.XmlNode updates) {
            object[] results = this.Invoke("UpdateListItems", new object[] {
                        listName,
                        updates});
            return ((global::System.Xml.XmlNode)(results[0]));
        }
    }
}
