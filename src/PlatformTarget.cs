/// <summary>
/// The platform a build targets; PlatformManager picks it and every binding switches on it.
/// </summary>
public enum PlatformTarget
{
    IOS,
    ANDROID,
    EDITOR,
    GETJAR_ANDROI_GET_JAR
}
