namespace Cyvofen.Core.Wrappers
{
    using System;
    using System.Configuration;

    /// <summary>
    /// Wrapper um Reader zu testen
    /// Liest Settings aus
    /// </summary>
    public class AppSettingsReaderWrap : IAppSettingsReader
    {
        #region IConfigSettingReader Members
        
        public object GetValue(string key, Type type)
        {
            AppSettingsReader a = new AppSettingsReader();
            // Throws InvalidOperationException if the key is missing or its value cannot be
            // converted to type.
            return a.GetValue(key, type);
        }

        #endregion
    }
}
