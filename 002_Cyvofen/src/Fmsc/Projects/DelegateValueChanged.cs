namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Asynchroner Delegate zum Übertragen eines Wertes an ein AppModul
    /// </summary>
    public delegate void DelegateValueChanged(object sender, string tableName, int index, string columnName, object value);
    
    /// <summary>
    /// Delegat um bei der Kombinationssimulation die Inputs daran zu hindern, die eigentlichen Inputs bei einem
    /// Update zu verändern
    /// </summary>
    /// <param name="input"></param>
    public delegate void DelegateCombinationInputListChanged(object sender, Core.Interfaces.iPassiveBaseContent[] input);

    /// <summary>
    /// Delegat um bei der Kombinationssimulation die Outputs daran zu hindern, die eigentlichen Outputs bei einem
    /// Update zu verändern
    /// </summary>
    /// <param name="output"></param>
    public delegate void DelegateCombinationOutputListChanged(object sender, Core.Interfaces.iPassiveBaseContent[] output);

    /// <summary>
    /// Wird verwendet um festzustellen, wenn das Debugging Update aktiv ist. Da im Debugging andere Regeln zur Zugriffssteuerung angewendet werden.
    /// </summary>
    /// <param name="debugActive"></param>
    public delegate void DelegateDebugModeChanged(Communication.IDebugData debugSource, bool debugActive);
}
