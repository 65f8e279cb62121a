// Stand-in for the RxNorm drug-concept web service proxy (RxNormSrv, the service's generated SOAP
// client): getDrugs finds the drug concepts of a name in the [rxconcepts] seed list, grouped by
// term type as the service groups them.
using System;
using System.Linq;
using Stubs;

namespace RxNormSrv
{
    public class RxConcept
    {
        public string STR;
        public string RXCUI;
    }

    public class RxConceptGroup
    {
        public RxConcept[] rxConcept;
    }

    public class DBManagerService
    {
        private static readonly char[] Words = { ' ', ',', '.', ';', '[', ']', '(', ')', '/' };

        /// <summary>The service cannot be reached (the network is down): getDrugs throws as the proxy does.</summary>
        public static bool Down;

        /// <summary>The drugs (RXCUI^STR^TTY) that have the name as a whole word (ingredient, brand
        /// or form), one group per term type; none for an unknown name.</summary>
        public RxConceptGroup[] getDrugs(string name) => Down ? throw new System.Net.WebException("Unable to connect to the remote server") :
            MServer.Rows("rxconcepts")
                .Where(r => MServer.Piece(r, 2).Split(Words).Contains(name.Trim(), StringComparer.OrdinalIgnoreCase))
                .GroupBy(r => MServer.Piece(r, 3))
                .Select(g => new RxConceptGroup { rxConcept = g.Select(r => new RxConcept { RXCUI = MServer.Piece(r, 1), STR = MServer.Piece(r, 2) }).ToArray() })
                .ToArray();

        public void close() { }
    }
}
