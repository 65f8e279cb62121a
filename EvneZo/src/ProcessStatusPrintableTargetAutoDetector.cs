/*
 * Picks a print target from the first letter of a printable's ProcessStatus field, telling
 * controlled items apart from the rest.
 */
namespace EvneZo
{
    using System;
    using System.Collections.Generic;
    using EvneZo.Templates;

    public class ProcessStatusPrintableTargetAutoDetector : IPrintableTargetAutoDetector
    {
        #region Public Methods

        public Target? Detect(IPrintable printable)
        {
            // The indexer may return null when the printable lacks the field.
            var field = printable[PROCESS_STATUS_FIELD_ID];
            // An unknown status resolves to a function that returns null, so no target is
            // detected.
            var getTargetForStatus = status_map.GetOrDefault(GetProcessStatus(field), s => null);
            return getTargetForStatus(printable);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Only the first character counts; "Expired" gives "E". A missing or empty field gives an
        /// empty string, which is no key in the map.
        /// </summary>
        private static string GetProcessStatus(IFieldInstance field)
        {
            if (field == null || string.IsNullOrEmpty(field.Text))
            {
                return string.Empty;
            }
            return field.Text.Substring(0, 1);
        }

        /// <summary>
        /// Controlled items get the controlled-substance variant of the signature target.
        /// </summary>
        private static Target? GetOrderForSignatureTarget(IPrintable p)
        {
            return p.IsControlled()
                       ? Target.ControlledSubstanceOrderForSignature
                       : Target.OrderForSignature;
        }

        #endregion Private Methods

        private const string PROCESS_STATUS_FIELD_ID = "ProcessStatus";

        /// <summary>
        /// "E" selects faxing, while "P" and "Q" select signature; keys match case-sensitively, so
        /// "e" finds nothing.
        /// </summary>
        private static readonly Dictionary<string, Func<IPrintable, Target?>> status_map = new Dictionary
                                                                                               <string, Func<IPrintable, Target?>>
                                                                                               {
                                                                                                   {
                                                                                                       "E", p => p.IsControlled()
                                                                                                                    ? Target.ControlledSubstanceOrderForFaxing
                                                                                                                    : Target.OrderForFaxing
                                                                                                       },
                                                                                                   {
                                                                                                       "P", p => GetOrderForSignatureTarget(p)
                                                                                                       },
                                                                                                   {
                                                                                                       "Q", p => GetOrderForSignatureTarget(p)
                                                                                                       }
                                                                                               };
    }
}
