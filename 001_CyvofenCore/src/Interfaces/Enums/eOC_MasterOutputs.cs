/*
 * Four master safety outputs numbered from 0, so each value is one less than the number in its
 * name.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eOC_MasterOutputs
    {
        Master_Safety_Output_1 = 0,
        Master_Safety_Output_2 = 1,
        Master_Safety_Output_3 = 2,
        Master_Safety_Output_4 = 3
    }
}
