using System.Windows;

namespace Dazzle
{
    /// <summary>
    /// The grids of the client's main window.
    /// </summary>
    public enum Grids
    {
        AccountMigrationGrid,
        ObrotroViewAppsGrid
    }

    /// <summary>
    /// The client's main window, which hosts the views in its grids.
    /// </summary>
    public interface IHostIndexControls
    {
        void InitialiseViewProperties(object element, Visibility visibility);
        void AddElementToGrid(object element, Grids grid);
        void BringGridToFront(Grids grid);
    }
}
