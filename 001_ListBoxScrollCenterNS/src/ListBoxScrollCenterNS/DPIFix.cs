/*
 * A Decorator subclass that adds no members of its own.
 */
namespace ListBoxScrollCenterNS
{
    using System.Windows.Controls;
    public class DPIFix : Decorator
    {
    }
}
