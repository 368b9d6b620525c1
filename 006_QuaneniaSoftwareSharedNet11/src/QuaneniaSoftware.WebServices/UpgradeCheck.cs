using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace QuaneniaSoftware.WebServices;

/// <summary>
///  Represents a proxy interface that may be used to talk to the Product Upgrade Web Service.
/// </summary>
[WebServiceBinding(Name = "UpgradeCheckSoap", Namespace="http://quaneniasoftware.com/products/dotnet/")]
[DesignerCategory("code"), DebuggerStepThrough()]
public class UpgradeCheck : SoapHttpClientProtocol
{
    /// <summary>
    /// Initializes a new instance of the UpgradeCheck class for the service that the appSettings key
    /// "QuaneniaSoftware.WebServices.UpgradeCheck" of the application's configuration file names.
    /// </summary>
    public UpgradeCheck() : this(System.Configuration.ConfigurationSettings.AppSettings["QuaneniaSoftware.WebServices.UpgradeCheck"])
    {
    }

    /// <summary>
    /// If the appSettings key is missing, Url is left as the protocol's default, and callers must
    /// set it before a call.
    /// </summary>
    private UpgradeCheck(string url)
    {
        if (url != null) this.Url = url;
    }

    /// <summary>
    ///  Gets a list of upgrade-able products and their versions.
    /// </summary>
    /// <param name="productGroupKey">System.String</param>
    /// <returns>System.Xml.XmlNode</returns>
    [SoapDocumentMethod("http://quaneniasoftware.com/products/dotnet/GetLatestVersionInfo", RequestNamespace="http://quaneniasoftware.com/products/dotnet/", ResponseNamespace="http://quaneniasoftware.com/products/dotnet/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public System.Xml.XmlNode GetLatestVersionInfo(string productGroupKey)
    {
        // Invoke finds the SoapDocumentMethod attribute through the proxy method with this name,
        // so renaming the method without changing the string breaks the call.
        object[] results = this.Invoke("GetLatestVersionInfo", new object[] {
            productGroupKey});
        // The first result is the return value; out parameters would follow it.
        return ((System.Xml.XmlNode)(results[0]));
    }

    /// <summary>
    /// Starts an asynchronous operation to get a list of upgrade-able products and their versions.
    /// </summary>
    /// <param name="productGroupKey">A web service parameter.</param>
    /// <param name="callback">A web service parameter.</param>
    /// <param name="asyncState">Additional parameters.</param>
    /// <returns>System.IAsyncResult</returns>
    public System.IAsyncResult BeginGetLatestVersionInfo(string productGroupKey, System.AsyncCallback callback, object asyncState) =>
        this.BeginInvoke("GetLatestVersionInfo", new object[] { productGroupKey }, callback, asyncState);

    /// <summary>
    /// Ends an asynchronous operation to get a list of upgrade-able products and their versions.
    /// </summary>
    /// <param name="asyncResult">System.IAsyncResult</param>
    /// <returns>System.Xml.XmlNode</returns>
    public System.Xml.XmlNode EndGetLatestVersionInfo(System.IAsyncResult asyncResult)
    {
        // EndInvoke rethrows a SOAP fault or transport error from the call.
        object[] results = this.EndInvoke(asyncResult);
        return ((System.Xml.XmlNode)(results[0]));
    }
}
