namespace BRIRITOR32Client {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://service.document.bramelio.org/", ConfigurationName="DocumentRepositoryService")]
    public interface DocumentRepositoryService {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Logout")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void Logout(Logout request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="Logout")]
        System.IAsyncResult BeginLogout(Logout request, System.AsyncCallback callback, object asyncState);
        
        void EndLogout(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="LoginWithToken", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/LoginWithTokenRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BRIRITOR32Client.service.document.bramelio.org.AuthenticationServiceException), Action="http://service.document.bramelio.org/DocumentRepositoryService/LoginWithToken/Faul" +
            "t/AuthenticationServiceException", Name="AuthenticationServiceException")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        LoginWithTokenResponse LoginWithToken(LoginWithTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="LoginWithToken", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/LoginWithTokenRes" +
            "ponse")]
        System.IAsyncResult BeginLoginWithToken(LoginWithTokenRequest request, System.AsyncCallback callback, object asyncState);
        
        LoginWithTokenResponse EndLoginWithToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="LoginWithAV", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/LoginWithAVRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BRIRITOR32Client.service.document.bramelio.org.AuthenticationServiceException), Action="http://service.document.bramelio.org/DocumentRepositoryService/LoginWithAV/Fault/A" +
            "uthenticationServiceException", Name="AuthenticationServiceException")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        LoginWithAVResponse LoginWithAV(LoginWithAVRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="LoginWithAV", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/LoginWithAVRespo" +
            "nse")]
        System.IAsyncResult BeginLoginWithAV(LoginWithAVRequest request, System.AsyncCallback callback, object asyncState);
        
        LoginWithAVResponse EndLoginWithAV(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetDocumentsForPatient", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentsForP" +
            "atientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BRIRITOR32Client.service.document.bramelio.org.AuthenticationServiceException), Action="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentsForPatient/" +
            "Fault/AuthenticationServiceException", Name="AuthenticationServiceException")]
        [System.ServiceModel.FaultContractAttribute(typeof(BRIRITOR32Client.service.document.bramelio.org.DocumentRepositoryException), Action="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentsForPatient/" +
            "Fault/DocumentRepositoryException", Name="DocumentRepositoryException")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetDocumentsForPatientResponse GetDocumentsForPatient(GetDocumentsForPatientRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetDocumentsForPatient", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentsForP" +
            "atientResponse")]
        System.IAsyncResult BeginGetDocumentsForPatient(GetDocumentsForPatientRequest request, System.AsyncCallback callback, object asyncState);
        
        GetDocumentsForPatientResponse EndGetDocumentsForPatient(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="GetDocumentById", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentByIdRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BRIRITOR32Client.service.document.bramelio.org.AuthenticationServiceException), Action="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentById/Fault/" +
            "AuthenticationServiceException", Name="AuthenticationServiceException")]
        [System.ServiceModel.FaultContractAttribute(typeof(BRIRITOR32Client.service.document.bramelio.org.DocumentRepositoryException), Action="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentById/Fault/" +
            "DocumentRepositoryException", Name="DocumentRepositoryException")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetDocumentByIdResponse GetDocumentById(GetDocumentByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="GetDocumentById", ReplyAction="http://service.document.bramelio.org/DocumentRepositoryService/GetDocumentByIdRes" +
            "ponse")]
        System.IAsyncResult BeginGetDocumentById(GetDocumentByIdRequest request, System.AsyncCallback callback, object asyncState);
        
        GetDocumentByIdResponse EndGetDocumentById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="LogDocumentAccess")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void LogDocumentAccess(LogDocumentAccess request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="LogDocumentAccess")]
        System.IAsyncResult BeginLogDocumentAccess(LogDocumentAccess request, System.AsyncCallback callback, object asyncState);
        
        void EndLogDocumentAccess(System.IAsyncResult result);
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.document.bramelio.org/")]
    public enum DocumentOutputDestination {
        
        PRINT,
        
        FILE,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.document.bramelio.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.648")]
    public enum DocumentOutputFormat {
        
        PDF,
        
        HTML,
        
        XML,
        
        NATIVE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:hl7-org:v3")]
    public interface C32DocumentRepositoryServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="urn:hl7-org:v3/BJMD.Prod.Service.DocumentRepository.RetrieveDocument")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        void RetrieveDocument(RetrieveDocument request);
    }
}
