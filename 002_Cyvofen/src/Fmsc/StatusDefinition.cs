/*
 * Status names passed as strings when drawing elements, covering the normal, selected, highlighted
 * and connection-allowed or not-allowed states.
 */
namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Statusbezeichnungen für die Darstellung der Elemente
    /// </summary>
    public struct StatusDefinition
    {
        public const string Normal = "";
        public const string Select = "Select";
        public const string Highlight = "Highlight";
        public const string ConnectionAllowed = "ConnectionAllowed";
        public const string ConnectionNotAllowed = "ConnectionNotAllowed";
    }
}
