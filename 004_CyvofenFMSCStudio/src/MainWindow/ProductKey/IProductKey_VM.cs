/*
 * Declares the view model of a product key dialog: a seed, two key parts, a key hash with a
 * validity flag, user messages, whether a trial is allowed, and a method that requests a trial.
 */
using System;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.FMSCStudio.MainWindow.ProductKey
{
    public interface IProductKey_VM
    {
        iMessages           Messages     { get; }
        TwoWayBindingValue<string>  UserMessage { get; }
        TwoWayBindingValue<string>  Seed { get; }
        TwoWayBindingValue<string>  Key1         { get; }
        TwoWayBindingValue<string>  Key2         { get; }
        TwoWayBindingValue<string>  KeyHash      { get; }
        TwoWayBindingValue<bool>    IsHashValid  { get; }

        TwoWayBindingValue<bool> IsTrialAllowed { get; }

        String Key { get; }

        void TrialRequest();
    }
}
