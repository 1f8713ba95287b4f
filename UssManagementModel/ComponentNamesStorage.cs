/*
 * Holds fixed lookup tables of registered components and of short codes mapped to display names,
 * and answers queries against them. Availability is checked by matching all three codes against
 * the component list. Each display-name query consults one table and throws
 * InvalidOperationException, with the localized message followed by the unknown code, when the key
 * is absent. The tables are static and filled when the type initializes, so every instance sees
 * the same data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UssManagement.Localization;

namespace UssManagement
{
    /// <summary>
    /// Данные, таблицы соответствия и запросы к ним
    /// </summary>
    public class ComponentNamesStorage
    {
        /// <summary>
        /// Shared entry point; because the tables are static, any other instance would read the
        /// same data.
        /// </summary>
        public static ComponentNamesStorage Instance { get; } = new ComponentNamesStorage();

        #region Хранилище данных

        //Ресурсы
        private static readonly List<RegisteredComponent> _availableComponents = new List<RegisteredComponent>
        {
            new RegisteredComponent {SuiteShortName = "SNS", ShortName = "AVGOV", SchemaShortVersion = "1"},
            new RegisteredComponent {SuiteShortName = "SNS", ShortName = "AVCONF", SchemaShortVersion = "1"},
            new RegisteredComponent {SuiteShortName = "SNS", ShortName = "NIPS", SchemaShortVersion = "1"}
        };

        private static readonly Dictionary<string, string> _suiteShortToDisplayName = new Dictionary<string, string>
        {
            {"SNS", "Secret Net Studio"},
            {"DPS", "Data Protection Studio"}
        };

        /// <summary>
        /// Display names come from the localized Strings resources and are read once, when the
        /// static fields initialize.
        /// </summary>
        private static readonly Dictionary<string, string> _componentShortToDisplayName = new Dictionary<string, string>
        {
            {"AVCONF", Strings.tabItemAvconfDisplayName},
            {"AVGOV", Strings.tabItemAvgovDisplayName},
            {"NIPS", Strings.tabItemNipsDisplayName}
        };

        private static readonly Dictionary<string, string> _schemaShortToDisplayName = new Dictionary<string, string>
        {
            {"1", "8.4"}
        };

        #endregion

        #region Запросы

        public bool IsComponentAvailable(string suiteShortName, string componentShortName, string schemaShortName)
        {
            // All three codes must equal one entry exactly, with case-sensitive ordinal
            // comparison: ("SNS","NIPS","1") gives true, while ("SNS","nips","1") gives false.
            return _availableComponents.Any(c => c.SuiteShortName == suiteShortName && c.ShortName == componentShortName && c.SchemaShortVersion == schemaShortName);
        }

        public static string GetUpdateServerUrl()
        {
            return Strings.lbUpdateSite;
        }

        public List<RegisteredComponent> GetAvailableComponents()
        {
            // Callers receive the shared list itself, not a copy, so changes made to it affect
            // later availability checks.
            return _availableComponents;
        }

        public string GetSuiteDisplayName(string suiteShortName)
        {
            // A null code makes ContainsKey throw ArgumentNullException rather than reach the
            // localized message.
            if (!_suiteShortToDisplayName.ContainsKey(suiteShortName))
                throw new InvalidOperationException(Strings.exceptionNoSuitableSuiteName + suiteShortName);

            return _suiteShortToDisplayName[suiteShortName];
        }

        public string GetComponentDisplayName(string suiteShortName, string componentShortName)
        {
            // Only componentShortName is looked up, so ("DPS","AVGOV") still returns the AVGOV
            // name.
            if (!_componentShortToDisplayName.ContainsKey(componentShortName))
                throw new InvalidOperationException(Strings.exceptionNoSuitableComponentName + componentShortName);

            return _componentShortToDisplayName[componentShortName];
        }

        public string GetSchemaDisplayName(string suiteShortName, string componentShortName, string schemaShortName)
        {
            // Only schemaShortName is used: "1" yields "8.4", and any other code throws.
            if (!_schemaShortToDisplayName.ContainsKey(schemaShortName))
                throw new InvalidOperationException(Strings.exceptionNoSuitableSchemaVersionName + schemaShortName);

            return _schemaShortToDisplayName[schemaShortName];
        }

        #endregion

    }
}
