namespace nthsim2
{
    /// <summary>
    /// The intro texture's source. No art ships with the program, so it names none and the
    /// intro shows as a blank placeholder.
    /// </summary>
    public class NewTextureSourceConverter
    {
    }
}
