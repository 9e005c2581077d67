namespace CFdesignWcfSvc {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailAttachment", Namespace="http://schemas.datacontract.org/2004/07/CFdesignWcfSvc")]
    public class EmailAttachment : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private byte[] binaryContentField;
        
        private string fileNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] binaryContent {
            get {
                return this.binaryContentField;
            }
            set {
                this.binaryContentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailResult", Namespace="http://schemas.datacontract.org/2004/07/CFdesignWcfSvc")]
    public class EmailResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private CFdesignWcfSvc.EmailAttachment[] attachmentsField;
        
        private string bodyField;
        
        private string errorMessageField;
        
        private bool isBodyHtmlField;
        
        private string smtpServerField;
        
        private string subjectField;
        
        private bool successField;
        
        private string[] toField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CFdesignWcfSvc.EmailAttachment[] attachments {
            get {
                return this.attachmentsField;
            }
            set {
                this.attachmentsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isBodyHtml {
            get {
                return this.isBodyHtmlField;
            }
            set {
                this.isBodyHtmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string smtpServer {
            get {
                return this.smtpServerField;
            }
            set {
                this.smtpServerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileUploadResult", Namespace="http://schemas.datacontract.org/2004/07/CFdesignWcfSvc")]
    public class FileUploadResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool successField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CFdesignLicense", Namespace="http://schemas.datacontract.org/2004/07/CFdesignWcfSvc")]
    public class CFdesignLicense : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string summaryDescriptionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string summaryDescription {
            get {
                return this.summaryDescriptionField;
            }
            set {
                this.summaryDescriptionField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseRequest", Namespace="http://schemas.datacontract.org/2004/07/CFdesignWcfSvc")]
    public class LicenseRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string errorMessageField;
        
        private string licenseFileTextField;
        
        private bool successField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string licenseFileText {
            get {
                return this.licenseFileTextField;
            }
            set {
                this.licenseFileTextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="ICFdesignSvc")]
public interface ICFdesignSvc {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICFdesignSvc/SendEmail", ReplyAction="http://tempuri.org/ICFdesignSvc/SendEmailResponse")]
    CFdesignWcfSvc.EmailResult SendEmail(string[] to, string subject, bool isBodyHtml, string body, string smtpServer, CFdesignWcfSvc.EmailAttachment[] attachments);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICFdesignSvc/UploadFile", ReplyAction="http://tempuri.org/ICFdesignSvc/UploadFileResponse")]
    CFdesignWcfSvc.FileUploadResult UploadFile(byte[] filebytes, string filename);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICFdesignSvc/GetLicenses", ReplyAction="http://tempuri.org/ICFdesignSvc/GetLicensesResponse")]
    CFdesignWcfSvc.CFdesignLicense[] GetLicenses(string username, string hostID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICFdesignSvc/RequestLicense", ReplyAction="http://tempuri.org/ICFdesignSvc/RequestLicenseResponse")]
    CFdesignWcfSvc.LicenseRequest RequestLicense(string username, string[] productNumbers, string hostID, string hostName);
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class CFdesignSvcClient : System.ServiceModel.ClientBase<ICFdesignSvc>, ICFdesignSvc {
    
    public CFdesignSvcClient() {
    }
    
    public CFdesignSvcClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public CFdesignSvcClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public CFdesignSvcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public CFdesignSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public CFdesignWcfSvc.EmailResult SendEmail(string[] to, string subject, bool isBodyHtml, string body, string smtpServer, CFdesignWcfSvc.EmailAttachment[] attachments) {
        return base.Channel.SendEmail(to, subject, isBodyHtml, body, smtpServer, attachments);
    }
    
    public CFdesignWcfSvc.FileUploadResult UploadFile(byte[] filebytes, string filename) {
        return base.Channel.UploadFile(filebytes, filename);
    }
    
    public CFdesignWcfSvc.CFdesignLicense[] GetLicenses(string username, string hostID) {
        return base.Channel.GetLicenses(username, hostID);
    }
    
    public CFdesignWcfSvc.LicenseRequest RequestLicense(string username, string[] productNumbers, string hostID, string hostName) {
        return base.Channel.RequestLicense(username, productNumbers, hostID, hostName);
    }
}
