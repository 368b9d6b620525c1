using System;

namespace QuaneniaSoftware.Products.Shared;

/// <summary>
/// Provides information about the assembly.
/// </summary>
public sealed class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo
{
    private Resources resources = null;
    
    private static AssemblyInfo _instance;



    /// <summary>
    /// Gets the assembly components.
    /// </summary>
    /// <returns>An array containing the components.</returns>
    public override Type[] Components => new Type[0];

    /// <summary>
    /// Gets the global instance of the AssemblyInfo class.
    /// </summary>
    /// <value>The assembly information.</value>
    public static AssemblyInfo Instance
    {
        get
        {
            if (_instance == null) _instance = new AssemblyInfo();
            return _instance;
        }
    }

    /// <summary>
    /// Gets a value indicating what license this assembly uses.
    /// </summary>
    /// <value>The assembly license type.</value>
    public override AssemblyLicenseType LicenseType => AssemblyLicenseType.Full;

    /// <summary>
    /// Gets a value indicating to what platform this assembly belongs.
    /// </summary>
    /// <value>The assembly platform.</value>
    public override AssemblyPlatform Platform => AssemblyPlatform.WindowsForms;

    /// <summary>
    /// Gets the product code of the assembly.
    /// </summary>
    public override string ProductCode => "SharedNet11";

    /// <summary>
    /// Gets the files that can be redistributed.
    /// </summary>
    public override string[] RedistributableFiles => new string[] { "QuaneniaSoftware.Shared.Net11.dll" };

    /// <summary>
    /// Gets the resources used by the assembly.
    /// </summary>
    /// <returns>An instance of the resources class.</returns>
    public Resources Resources
    {
        get
        {
            if (resources == null) resources = new Resources();
            return resources;
        }
    }
}
