/*
 * Holds shared string constants: a free-text description key, and XML id and label fragments for
 * the message id and the Rx reference number fields.
 */
namespace EvneZo {
    using System.Runtime.CompilerServices;

    public static class Keys {
        public static class FreeText {
            public static string Description = "FreeText";
        }
        public static class XmlFields {
            public static string MessageId = "<Id>MessageId</Id>";
            public static string MessageIdLabel = "<Label>Message Id: </Label>";
            public static string RxRefId = "<Id>RxRefNum</Id>";
            public static string RxRefIdLabel = "<Label>Rx Ref#: </Label>";
        }
    }
}
