/*
 * Defines the numbered set of licensable product components, each paired with a human-readable
 * label through System.ComponentModel.DescriptionAttribute. The enum holds only constants and has
 * no behaviour of its own. ToString returns the member name, so any display text has to be read
 * from the attribute by reflection. Several labels differ from the member names, so both must be
 * checked when a component is looked up by text.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Formatting;

namespace PELDEBEX.ServerCluster.Personal
{
    /// <summary>
    /// Every member has an explicit number, running without gaps from 0 to 57. Inserting or
    /// reordering members therefore renumbers nothing, and a new member needs a fresh value, which
    /// would be 58. The enum has no Flags attribute, so each value names one component and values
    /// are not meant to be combined.
    /// </summary>
    public enum ComponentType
    {
        /// <summary>
        /// Core is 0, so default(ComponentType) and any unassigned field of this type equal Core.
        /// Casting an int outside 0 to 57 gives an undefined value without an error, and
        /// Enum.IsDefined reports false for it.
        /// </summary>
        [System.ComponentModel.Description("Basic")]
        Core = 0,

        [System.ComponentModel.Description("Email")]
        Email = 1,

        [System.ComponentModel.Description("Email Marketing")]
        BulkEmail = 2,

        [System.ComponentModel.Description("PBX Integration")]
        TelephonyRecording = 3,

        [System.ComponentModel.Description("Document Scanner")]
        DocScanning = 4,

        [System.ComponentModel.Description("Card Scanner")]
        BizCardScanning = 5,

        [System.ComponentModel.Description("Outlook Sync")]
        OutlookInt = 6,

        [System.ComponentModel.Description("Microsoft SQL Database Connector")]
        MsSqlDb = 7,

        [System.ComponentModel.Description("PDF Converter")]
        PdfConversion = 8,

        [System.ComponentModel.Description("Fax Management")]
        Fax = 9,

        [System.ComponentModel.Description("Fax Station")]
        FaxStation = 10,

        /// <summary>
        /// The label does not match the member name: Job is described as project management.
        /// </summary>
        [System.ComponentModel.Description("Project Management")]
        Job = 11,

        [System.ComponentModel.Description("Skype Connector")]
        SkypeRecording = 12,

        [System.ComponentModel.Description("Calendar")]
        Calendar = 13,

        [System.ComponentModel.Description("Document Management")]
        DocumentManagement = 14,

        [System.ComponentModel.Description("Scheduled Backup")]
        Backup = 15,

        /// <summary>
        /// The label is "Templates", not the member name MSWordAutomation, so text matching must
        /// use the attribute.
        /// </summary>
        [System.ComponentModel.Description("Templates")]
        MSWordAutomation = 16,

        [System.ComponentModel.Description("Custom Scanning Workflow")]
        CustomScanningWorkflow = 17,

        [System.ComponentModel.Description("Advanced Search")]
        AdvancedSearch = 18,

        [System.ComponentModel.Description("SMS")]
        SMS = 19,

        [System.ComponentModel.Description("Bulk SMS")]
        BulkSMS = 20,

        [System.ComponentModel.Description("Reporting")]
        Reporting = 21,

        [System.ComponentModel.Description("Advanced Tasks")]
        Tasks = 22,

        [System.ComponentModel.Description("Shared Calendar")]
        SharedCalendar = 23,

        [System.ComponentModel.Description("Map")]
        Map = 24,

        [System.ComponentModel.Description("Dash Board")]
        DashBoard = 25,

        [System.ComponentModel.Description("Email Analytics")]
        BulkEmailAnalysis = 26,

        [System.ComponentModel.Description("Manage Leads And Sales")]
        Opportunity = 27,

        [System.ComponentModel.Description("Call Recording")]
        CallRecording = 28,

        [System.ComponentModel.Description("Microsoft 365 Sync")]
        Microsoft365Sync = 29,

        [System.ComponentModel.Description("Google Sync")]
        GoogleSync = 30,

        [System.ComponentModel.Description("Clipad Sync")]
        ClipadSync = 31,

        [System.ComponentModel.Description("Advanced Permissions")]
        AdvancedPermissions = 32,

        [System.ComponentModel.Description("Document Auto Naming")]
        DocumentAutoNaming = 33,

        [System.ComponentModel.Description("Contract Management")]
        ContractManagement = 34,

        /// <summary>
        /// The label "Event Management" is unrelated to the name Gathering.
        /// </summary>
        [System.ComponentModel.Description("Event Management")]
        Gathering = 35,

        /// <summary>
        /// LabelCreator is labelled "List Management", so label and name lead to different
        /// searches.
        /// </summary>
        [System.ComponentModel.Description("List Management")]
        LabelCreator = 36,

        [System.ComponentModel.Description("Invoicing")]
        Invoicing = 37,

        [System.ComponentModel.Description("Waybill")]
        Waybill = 38,

        [System.ComponentModel.Description("Ticket")]
        Ticket = 39,

        [System.ComponentModel.Description("Server To Server Sync")]
        ServerToServerSync = 40,

        [System.ComponentModel.Description("Mobile")]
        Mobile = 41,

        [System.ComponentModel.Description("Advanced Linking")]
        AdvancedLinking = 42,

        [System.ComponentModel.Description("QuickBooks Online Sync")]
        QuickBooksOnlineSync = 43,

        [System.ComponentModel.Description("QuickBooks Desktop Sync")]
        QuickBooksDesktopSync = 44,

        /// <summary>
        /// PostureDoc also exists in ProductType with the value 3, while here it is 45. Casting
        /// between the two enums by number therefore gives unrelated members.
        /// </summary>
        [System.ComponentModel.Description("PostureDoc Intergration")]
        PostureDoc = 45,
        [System.ComponentModel.Description("NanoPBX Hardware Appliance")]
        Hardware = 46,

        [System.ComponentModel.Description("Technical Support")]
        TechnicalSupport = 47,

        [System.ComponentModel.Description("Training")]
        Training = 48,

        /// <summary>
        /// This label and the next are lowercase single words, unlike the title-case labels
        /// elsewhere, so a case-sensitive match on label text must use them exactly as written.
        /// </summary>
        [System.ComponentModel.Description("air")]
        AirShipping = 49,

        [System.ComponentModel.Description("ground")]
        GroudShipping = 50,

        [System.ComponentModel.Description("InfoFlo Installation & Configuration")]
        InstallationConfiguration = 51,

        [System.ComponentModel.Description("nanoPBX Installation & Configuration")]
        NanoPBXInstallationConfiguration = 52,

        [System.ComponentModel.Description("SQL Installation & Setup")]
        SQLInstallationSetup = 53,

        [System.ComponentModel.Description("Custom Development")]
        CustomDevelopment = 54,

        [System.ComponentModel.Description("File Transfer")]
        FileTransfer = 55,

        [System.ComponentModel.Description("Indexing and Searching")]
        Indexing = 56,

        /// <summary>
        /// Collaboration, at 57, is the highest value, and the trailing comma lets another member
        /// follow without editing this line.
        /// </summary>
        [System.ComponentModel.Description("Real-time Collaboration")]
        Collaboration = 57,
    }

}
