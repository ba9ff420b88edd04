/// <summary>
/// The kind of build a deployment is, kept by DeploymentVariationHelper.deployThisType. No code names a kind,
/// so none is listed.
/// </summary>
public enum DeploymentTypes
{
}
