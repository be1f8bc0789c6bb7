/*
 * A WPF Image control that also carries a free-form Imagename string.
 */
using System.Windows.Controls;

namespace Cyvofen.Core.Graphic
{
    public class NamedImage: Image
    {
        public string Imagename { get; set; }

    }
}
