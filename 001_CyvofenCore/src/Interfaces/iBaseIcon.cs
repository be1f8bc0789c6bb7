/*
 * Supplies a single base image as an icon; iBasePort extends it.
 */
using System.Windows;

namespace Cyvofen.Core.Interfaces
{
    public interface iBaseIcon
    {
        iBaseImage Icon { get; }
    }
}
