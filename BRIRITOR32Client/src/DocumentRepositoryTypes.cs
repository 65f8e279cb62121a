/*
 * The data and message types of the document repository service proxy (the part of the service
 * reference that DocumentRepositoryService.cs uses): the server kinds, the document list entries,
 * the request and response messages in the service's wire form, the channel, the EHR
 * RetrieveDocument request and the two fault details.
 */
namespace BRIRITOR32Client {

    /// <summary>
    /// EHR_Server is the GARRALIN repository answered asynchronously (one-way RetrieveDocument);
    /// OV_Server is the Carevue document repository service.
    /// </summary>
    public enum serverType {
        /// <summary>
        /// Unlike DocumentType, this enum carries no serialization attributes, so it has no wire
        /// form of its own.
        /// </summary>
        EHR_Server,
        OV_Server,
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.document.bramelio.org/")]
    public enum DocumentType {
        /// <summary>
        /// The member names are the wire text, so CCD and CCR must match the service's values
        /// exactly. Renaming one breaks reading and writing documents of that type.
        /// </summary>
        CCD,
        CCR,
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.document.bramelio.org/")]
    public partial class DocumentInformation {
        /// <summary>
        /// The Order values fix the element sequence as DFN, Description, DocumentId, DocumentType,
        /// URL. Once Order is used, XmlSerializer requires it on every serialized member, which is
        /// why the ignored flag below carries none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DFN;
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description;
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DocumentId;
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public DocumentType DocumentType;
        /// <summary>
        /// XmlSerializer pairs this flag with DocumentType. When it is false, the DocumentType
        /// element is left out on writing. After reading, it is true only if the element was
        /// present, so false means DocumentType holds its default, CCD, rather than a received
        /// value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentTypeSpecified;
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string URL;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginWithToken", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class LoginWithTokenRequest {
        /// <summary>
        /// The token is sent as the single child of the LoginWithToken wrapper element in the
        /// service namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        public string token;
        /// <summary>
        /// The parameterless constructor lets the serializer create the message before it fills the
        /// fields.
        /// </summary>
        public LoginWithTokenRequest() { }
        public LoginWithTokenRequest(string token) { this.token = token; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginWithTokenResponse", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class LoginWithTokenResponse {
        /// <summary>
        /// The @ prefix allows the C# keyword as a field name, so the body element is named return.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        public bool @return;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginWithAV", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class LoginWithAVRequest {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginWithAVResponse", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class LoginWithAVResponse {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="Logout", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class Logout {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentsForPatient", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class GetDocumentsForPatientRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        public string patientId;
        public GetDocumentsForPatientRequest() { }
        public GetDocumentsForPatientRequest(string patientId) { this.patientId = patientId; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentsForPatientResponse", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class GetDocumentsForPatientResponse {
        /// <summary>
        /// XmlElement on the array writes each entry as its own repeated return element, with no
        /// enclosing array element around them.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public DocumentInformation[] @return;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentById", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class GetDocumentByIdRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        public string docId;
        /// <summary>
        /// Like the other empty constructors, this one is needed to build the message when it is
        /// deserialized.
        /// </summary>
        public GetDocumentByIdRequest() { }
        public GetDocumentByIdRequest(string docId) { this.docId = docId; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentByIdResponse", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class GetDocumentByIdResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        public string @return;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LogDocumentAccess", WrapperNamespace="http://service.document.bramelio.org/", IsWrapped=true)]
    public partial class LogDocumentAccess {
        /// <summary>
        /// The four body members follow their Order values, so DocumentId comes first and
        /// DocumentDestination last inside the wrapper. Changing an Order changes the element
        /// sequence the service receives.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0)]
        public string DocumentId;
        [System.ServiceModel.MessageBodyMemberAttribute(Order=1)]
        public string DFN;
        [System.ServiceModel.MessageBodyMemberAttribute(Order=2)]
        public DocumentOutputFormat DocumentFormat;
        [System.ServiceModel.MessageBodyMemberAttribute(Order=3)]
        public DocumentOutputDestination DocumentDestination;
    }

    /// <summary>
    /// Combining the contract with IClientChannel lets one object make the service calls and also
    /// be opened, closed or aborted as a channel.
    /// </summary>
    public interface DocumentRepositoryServiceChannel : DocumentRepositoryService, System.ServiceModel.IClientChannel {
    }

    /// <summary>The EHR repository's request for the patient's C32 document; the reply comes later to the ReplyTo address.</summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RetrieveDocument", WrapperNamespace="urn:hl7-org:v3", IsWrapped=true)]
    public partial class RetrieveDocument {
        /// <summary>
        /// The element is qualified in the HL7 v3 namespace, the same namespace as its
        /// RetrieveDocument wrapper, while the other requests leave Namespace unset.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:hl7-org:v3", Order=0)]
        public string patientId;
        public RetrieveDocument() { }
        /// <summary>
        /// Sets patientId so the request is ready to send in one step.
        /// </summary>
        public RetrieveDocument(string patientId) { this.patientId = patientId; }
    }
}

namespace BRIRITOR32Client.service.document.bramelio.org {

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.document.bramelio.org/")]
    public partial class AuthenticationServiceException {
        /// <summary>
        /// This is a fault detail type whose only field, message, holds the text sent by the
        /// server.
        /// </summary>
        public string message;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.document.bramelio.org/")]
    public partial class DocumentRepositoryException {
        /// <summary>
        /// It has the same shape as the authentication fault but is a separate type, so the two
        /// fault details can be told apart.
        /// </summary>
        public string message;
    }
}
