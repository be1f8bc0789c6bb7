/*
 * Tree of categories: a message id, module numbers and nested sub-categories.
 */
namespace Cyvofen.Fmsc.Rules
{
    public class ModuleCategory
    {
        public string MessageId { get; set; }

        public int[] Modules { get; set; }

        public ModuleCategory[] SubCategorys { get; set; }
    }
}
