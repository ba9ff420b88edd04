using UnityEngine;

using MiveVik.Common;
using MiveVik.Common.Security;


/// <summary>
/// This helper class passes the build configuration info to 
/// all other classes
/// </summary>
public class DeploymentVariationHelper
{
    private static DeploymentVariationHelper instance;

    //Keep track of what kind of deployment this is
    public DeploymentTypes deployThisType;

    /// <summary>
    /// Private so the Instance property is the only way to obtain one.
    /// </summary>
    private DeploymentVariationHelper()
    {
    }

    public static DeploymentVariationHelper Instance
    {
        get
        {
            // Created on first access, so every caller shares one instance and sees the same
            // deployThisType.
            if (instance == null)
                instance = new DeploymentVariationHelper();

            return instance;
        }
    }
}
