namespace MELROTOR
{
    /// <summary>
    /// A report builder.
    /// </summary>
    public interface iBuilder
    {
    }
}
