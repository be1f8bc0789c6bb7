/*
 * Declares a layout property stub whose Name and Target always return empty strings.
 */
namespace Cyvofen.Fmsc.BaseObjects
{
    public class BaseLayoutPropertyStubTemplate : iBaseLayoutProperty
    {
        public string Name
        {
            get { return ""; }
        }

        public string Target
        {
            get { return ""; }
        }
    }
}
