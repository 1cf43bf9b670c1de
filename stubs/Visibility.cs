// Stand-in for WPF's System.Windows.Visibility: WPF does not run under Mono, and this enum, which the
// account migration controller passes to its host window, is the only WPF type the code uses.
namespace System.Windows
{
    public enum Visibility
    {
        Visible
    }
}
