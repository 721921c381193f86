using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TELTATRO.SalesforceKit.Salesforce.Metadata
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.8.3761.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://soap.sforce.com/2006/04/metadata")]
    public class PasswordPolicies : INotifyPropertyChanged
    {
        private String apiOnlyUserHomePageURLField;

        private Complexity complexityField;

        private Boolean complexityFieldSpecified;

        private Boolean enableSetPasswordInApiField;

        private Boolean enableSetPasswordInApiFieldSpecified;

        private Expiration expirationField;

        private Boolean expirationFieldSpecified;

        private String historyRestrictionField;

        private LockoutInterval lockoutIntervalField;

        private Boolean lockoutIntervalFieldSpecified;

        private MaxLoginAttempts maxLoginAttemptsField;

        private Boolean maxLoginAttemptsFieldSpecified;

        private String minimumPasswordLengthField;

        private Boolean minimumPasswordLifetimeField;

        private Boolean minimumPasswordLifetimeFieldSpecified;

        private Boolean obscureSecretAnswerField;

        private Boolean obscureSecretAnswerFieldSpecified;

        private String passwordAssistanceMessageField;

        private String passwordAssistanceURLField;

        private QuestionRestriction questionRestrictionField;

        private Boolean questionRestrictionFieldSpecified;

        [XmlElement(Order = 0)]
        public string apiOnlyUserHomePageURL
        {
            get
            {
                return apiOnlyUserHomePageURLField;
            }
            set
            {
                apiOnlyUserHomePageURLField = value;
                RaisePropertyChanged("apiOnlyUserHomePageURL");
            }
        }

        [XmlElement(Order = 1)]
        public Complexity complexity
        {
            get
            {
                return complexityField;
            }
            set
            {
                complexityField = value;
                RaisePropertyChanged("complexity");
            }
        }

        [XmlIgnore]
        public Boolean complexitySpecified
        {
            get
            {
                return complexityFieldSpecified;
            }
            set
            {
                complexityFieldSpecified = value;
                RaisePropertyChanged("complexitySpecified");
            }
        }

        [XmlElement(Order = 2)]
        public Boolean enableSetPasswordInApi
        {
            get
            {
                return enableSetPasswordInApiField;
            }
            set
            {
                enableSetPasswordInApiField = value;
                RaisePropertyChanged("enableSetPasswordInApi");
            }
        }

        [XmlIgnore]
        public Boolean enableSetPasswordInApiSpecified
        {
            get
            {
                return enableSetPasswordInApiFieldSpecified;
            }
            set
            {
                enableSetPasswordInApiFieldSpecified = value;
                RaisePropertyChanged("enableSetPasswordInApiSpecified");
            }
        }

        [XmlElement(Order = 3)]
        public Expiration expiration
        {
            get
            {
                return expirationField;
            }
            set
            {
                expirationField = value;
                RaisePropertyChanged("expiration");
            }
        }

        [XmlIgnore]
        public Boolean expirationSpecified
        {
            get
            {
                return expirationFieldSpecified;
            }
            set
            {
                expirationFieldSpecified = value;
                RaisePropertyChanged("expirationSpecified");
            }
        }

        [XmlElement(Order = 4)]
        public string historyRestriction
        {
            get
            {
                return historyRestrictionField;
            }
            set
            {
                historyRestrictionField = value;
                RaisePropertyChanged("historyRestriction");
            }
        }

        [XmlElement(Order = 5)]
        public LockoutInterval lockoutInterval
        {
            get
            {
                return lockoutIntervalField;
            }
            set
            {
                lockoutIntervalField = value;
                RaisePropertyChanged("lockoutInterval");
            }
        }

        [XmlIgnore]
        public Boolean lockoutIntervalSpecified
        {
            get
            {
                return lockoutIntervalFieldSpecified;
            }
            set
            {
                lockoutIntervalFieldSpecified = value;
                RaisePropertyChanged("lockoutIntervalSpecified");
            }
        }

        [XmlElement(Order = 6)]
        public MaxLoginAttempts maxLoginAttempts
        {
            get
            {
                return maxLoginAttemptsField;
            }
            set
            {
                maxLoginAttemptsField = value;
                RaisePropertyChanged("maxLoginAttempts");
            }
        }

        [XmlIgnore]
        public Boolean maxLoginAttemptsSpecified
        {
            get
            {
                return maxLoginAttemptsFieldSpecified;
            }
            set
            {
                maxLoginAttemptsFieldSpecified = value;
                RaisePropertyChanged("maxLoginAttemptsSpecified");
            }
        }

        [XmlElement(Order = 7)]
        public string minimumPasswordLength
        {
            get
            {
                return minimumPasswordLengthField;
            }
            set
            {
                minimumPasswordLengthField = value;
                RaisePropertyChanged("minimumPasswordLength");
            }
        }

        [XmlElement(Order = 8)]
        public Boolean minimumPasswordLifetime
        {
            get
            {
                return minimumPasswordLifetimeField;
            }
            set
            {
                minimumPasswordLifetimeField = value;
                RaisePropertyChanged("minimumPasswordLifetime");
            }
        }

        [XmlIgnore]
        public Boolean minimumPasswordLifetimeSpecified
        {
            get
            {
                return minimumPasswordLifetimeFieldSpecified;
            }
            set
            {
                minimumPasswordLifetimeFieldSpecified = value;
                RaisePropertyChanged("minimumPasswordLifetimeSpecified");
            }
        }

        [XmlElement(Order = 9)]
        public Boolean obscureSecretAnswer
        {
            get
            {
                return obscureSecretAnswerField;
            }
            set
            {
                obscureSecretAnswerField = value;
                RaisePropertyChanged("obscureSecretAnswer");
            }
        }

        [XmlIgnore]
        public Boolean obscureSecretAnswerSpecified
        {
            get
            {
                return obscureSecretAnswerFieldSpecified;
            }
            set
            {
                obscureSecretAnswerFieldSpecified = value;
                RaisePropertyChanged("obscureSecretAnswerSpecified");
            }
        }

        [XmlElement(Order = 10)]
        public string passwordAssistanceMessage
        {
            get
            {
                return passwordAssistanceMessageField;
            }
            set
            {
                passwordAssistanceMessageField = value;
                RaisePropertyChanged("passwordAssistanceMessage");
            }
        }

        [XmlElement(Order = 11)]
        public string passwordAssistanceURL
        {
            get
            {
                return passwordAssistanceURLField;
            }
            set
            {
                passwordAssistanceURLField = value;
                RaisePropertyChanged("passwordAssistanceURL");
            }
        }

        [XmlElement(Order = 12)]
        public QuestionRestriction questionRestriction
        {
            get
            {
                return questionRestrictionField;
            }
            set
            {
                questionRestrictionField = value;
                RaisePropertyChanged("questionRestriction");
            }
        }

        [XmlIgnore]
        public Boolean questionRestrictionSpecified
        {
            get
            {
                return questionRestrictionFieldSpecified;
            }
            set
            {
                questionRestrictionFieldSpecified = value;
                RaisePropertyChanged("questionRestrictionSpecified");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
