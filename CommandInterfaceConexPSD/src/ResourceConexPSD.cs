namespace Pelrevan.CONEXPSD
{
    /// <summary>
    /// Names the string resources of the command interface (ResourceConexPSD.resx), which
    /// ConexPSD reads through its own ResourceManager.
    /// </summary>
    public class ResourceConexPSD
    {
    }
}
