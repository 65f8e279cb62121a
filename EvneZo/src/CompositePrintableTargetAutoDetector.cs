/*
 * Asks each wrapped detector in turn and returns the first target any of them finds, so earlier
 * detectors take precedence.
 */
namespace EvneZo
{
    using System.Collections.Generic;
    using System.Linq;
    using EvneZo.Templates;

    public class CompositePrintableTargetAutoDetector : IPrintableTargetAutoDetector
    {
        private IEnumerable<IPrintableTargetAutoDetector> _detectors;

        public Target? Detect(IPrintable printable)
        {
            // The query is lazy, so detectors after the first hit are never called; if none
            // answers, FirstOrDefault yields a null Target?.
            return (from d in _detectors
                    select d.Detect(printable))
                    .FirstOrDefault(t => t.HasValue);
        }

        public CompositePrintableTargetAutoDetector(IEnumerable<IPrintableTargetAutoDetector> detectors)
        {
            _detectors = detectors;
        }
    }
}
