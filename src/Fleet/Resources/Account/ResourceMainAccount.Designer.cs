namespace Fleet.Resources.Account {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResourceMainAccount {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceMainAccount() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fleet.Resources.Account.ResourceMainAccount", typeof(ResourceMainAccount).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string accountDetail {
            get {
                return ResourceManager.GetString("accountDetail", resourceCulture);
            }
        }
        
        public static string accountnumber {
            get {
                return ResourceManager.GetString("accountnumber", resourceCulture);
            }
        }
        
        public static string activeBooking {
            get {
                return ResourceManager.GetString("activeBooking", resourceCulture);
            }
        }
        
        public static string additionalDirection {
            get {
                return ResourceManager.GetString("additionalDirection", resourceCulture);
            }
        }
        
        public static string addleasingcompany {
            get {
                return ResourceManager.GetString("addleasingcompany", resourceCulture);
            }
        }
        
        public static string addNew {
            get {
                return ResourceManager.GetString("addNew", resourceCulture);
            }
        }
        
        public static string addNewAddress {
            get {
                return ResourceManager.GetString("addNewAddress", resourceCulture);
            }
        }
        
        public static string addNewEmployee {
            get {
                return ResourceManager.GetString("addNewEmployee", resourceCulture);
            }
        }
        
        public static string address {
            get {
                return ResourceManager.GetString("address", resourceCulture);
            }
        }
        
        public static string addressbranchname {
            get {
                return ResourceManager.GetString("addressbranchname", resourceCulture);
            }
        }
        
        public static string addressDescription {
            get {
                return ResourceManager.GetString("addressDescription", resourceCulture);
            }
        }
        
        public static string addresses {
            get {
                return ResourceManager.GetString("addresses", resourceCulture);
            }
        }
        
        public static string addressname {
            get {
                return ResourceManager.GetString("addressname", resourceCulture);
            }
        }
        
        public static string assignedto {
            get {
                return ResourceManager.GetString("assignedto", resourceCulture);
            }
        }
        
        public static string assignvehicle {
            get {
                return ResourceManager.GetString("assignvehicle", resourceCulture);
            }
        }
        
        public static string AssignvehicleEmployee {
            get {
                return ResourceManager.GetString("AssignvehicleEmployee", resourceCulture);
            }
        }
        
        public static string bankAccountNumber {
            get {
                return ResourceManager.GetString("bankAccountNumber", resourceCulture);
            }
        }
        
        public static string bankaddress {
            get {
                return ResourceManager.GetString("bankaddress", resourceCulture);
            }
        }
        
        public static string bankName {
            get {
                return ResourceManager.GetString("bankName", resourceCulture);
            }
        }
        
        public static string BIC {
            get {
                return ResourceManager.GetString("BIC", resourceCulture);
            }
        }
        
        public static string bookareplacementcar {
            get {
                return ResourceManager.GetString("bookareplacementcar", resourceCulture);
            }
        }
        
        public static string BookingCreatedDate {
            get {
                return ResourceManager.GetString("BookingCreatedDate", resourceCulture);
            }
        }
        
        public static string bookingdate {
            get {
                return ResourceManager.GetString("bookingdate", resourceCulture);
            }
        }
        
        public static string bookingDocuments {
            get {
                return ResourceManager.GetString("bookingDocuments", resourceCulture);
            }
        }
        
        public static string bookingHistory {
            get {
                return ResourceManager.GetString("bookingHistory", resourceCulture);
            }
        }
        
        public static string bookingoptions {
            get {
                return ResourceManager.GetString("bookingoptions", resourceCulture);
            }
        }
        
        public static string brakes {
            get {
                return ResourceManager.GetString("brakes", resourceCulture);
            }
        }
        
        public static string Buildingnumber {
            get {
                return ResourceManager.GetString("Buildingnumber", resourceCulture);
            }
        }
        
        public static string carnumber {
            get {
                return ResourceManager.GetString("carnumber", resourceCulture);
            }
        }
        
        public static string choosefile {
            get {
                return ResourceManager.GetString("choosefile", resourceCulture);
            }
        }
        
        public static string chooseleasing {
            get {
                return ResourceManager.GetString("chooseleasing", resourceCulture);
            }
        }
        
        public static string commercialNumber {
            get {
                return ResourceManager.GetString("commercialNumber", resourceCulture);
            }
        }
        
        public static string communication {
            get {
                return ResourceManager.GetString("communication", resourceCulture);
            }
        }
        
        public static string companyAddress {
            get {
                return ResourceManager.GetString("companyAddress", resourceCulture);
            }
        }
        
        public static string companyDetail {
            get {
                return ResourceManager.GetString("companyDetail", resourceCulture);
            }
        }
        
        public static string companyinformation {
            get {
                return ResourceManager.GetString("companyinformation", resourceCulture);
            }
        }
        
        public static string companyInvoice {
            get {
                return ResourceManager.GetString("companyInvoice", resourceCulture);
            }
        }
        
        public static string companyname {
            get {
                return ResourceManager.GetString("companyname", resourceCulture);
            }
        }
        
        public static string companynname {
            get {
                return ResourceManager.GetString("companynname", resourceCulture);
            }
        }
        
        public static string companyvehicle {
            get {
                return ResourceManager.GetString("companyvehicle", resourceCulture);
            }
        }
        
        public static string contactPerson {
            get {
                return ResourceManager.GetString("contactPerson", resourceCulture);
            }
        }
        
        public static string contractenddate {
            get {
                return ResourceManager.GetString("contractenddate", resourceCulture);
            }
        }
        
        public static string contractNumber {
            get {
                return ResourceManager.GetString("contractNumber", resourceCulture);
            }
        }
        
        public static string contractstartdate {
            get {
                return ResourceManager.GetString("contractstartdate", resourceCulture);
            }
        }
        
        public static string contrstartdate {
            get {
                return ResourceManager.GetString("contrstartdate", resourceCulture);
            }
        }
        
        public static string costapprovaladdress {
            get {
                return ResourceManager.GetString("costapprovaladdress", resourceCulture);
            }
        }
        
        public static string createdDate {
            get {
                return ResourceManager.GetString("createdDate", resourceCulture);
            }
        }
        
        public static string currentmileage {
            get {
                return ResourceManager.GetString("currentmileage", resourceCulture);
            }
        }
        
        public static string dateofregistration {
            get {
                return ResourceManager.GetString("dateofregistration", resourceCulture);
            }
        }
        
        public static string defaultLeasingAddress {
            get {
                return ResourceManager.GetString("defaultLeasingAddress", resourceCulture);
            }
        }
        
        public static string deliverydefault {
            get {
                return ResourceManager.GetString("deliverydefault", resourceCulture);
            }
        }
        
        public static string document {
            get {
                return ResourceManager.GetString("document", resourceCulture);
            }
        }
        
        public static string documents {
            get {
                return ResourceManager.GetString("documents", resourceCulture);
            }
        }
        
        public static string download {
            get {
                return ResourceManager.GetString("download", resourceCulture);
            }
        }
        
        public static string downloadTierProtocol {
            get {
                return ResourceManager.GetString("downloadTierProtocol", resourceCulture);
            }
        }
        
        public static string DriverRC {
            get {
                return ResourceManager.GetString("DriverRC", resourceCulture);
            }
        }
        
        public static string DriversLicensenumber {
            get {
                return ResourceManager.GetString("DriversLicensenumber", resourceCulture);
            }
        }
        
        public static string employee {
            get {
                return ResourceManager.GetString("employee", resourceCulture);
            }
        }
        
        public static string employeeassigned {
            get {
                return ResourceManager.GetString("employeeassigned", resourceCulture);
            }
        }
        
        public static string employeeDetails {
            get {
                return ResourceManager.GetString("employeeDetails", resourceCulture);
            }
        }
        
        public static string employeeinformation {
            get {
                return ResourceManager.GetString("employeeinformation", resourceCulture);
            }
        }
        
        public static string employeeMobile {
            get {
                return ResourceManager.GetString("employeeMobile", resourceCulture);
            }
        }
        
        public static string employeeType {
            get {
                return ResourceManager.GetString("employeeType", resourceCulture);
            }
        }
        
        public static string export {
            get {
                return ResourceManager.GetString("export", resourceCulture);
            }
        }
        
        public static string filename {
            get {
                return ResourceManager.GetString("filename", resourceCulture);
            }
        }
        
        public static string Filenameforthedocument {
            get {
                return ResourceManager.GetString("Filenameforthedocument", resourceCulture);
            }
        }
        
        public static string fileuploaded {
            get {
                return ResourceManager.GetString("fileuploaded", resourceCulture);
            }
        }
        
        public static string financecostsapprovals {
            get {
                return ResourceManager.GetString("financecostsapprovals", resourceCulture);
            }
        }
        
        public static string financialleasing {
            get {
                return ResourceManager.GetString("financialleasing", resourceCulture);
            }
        }
        
        public static string firstname {
            get {
                return ResourceManager.GetString("firstname", resourceCulture);
            }
        }
        
        public static string firstregdate {
            get {
                return ResourceManager.GetString("firstregdate", resourceCulture);
            }
        }
        
        public static string fslInvoice {
            get {
                return ResourceManager.GetString("fslInvoice", resourceCulture);
            }
        }
        
        public static string fuel {
            get {
                return ResourceManager.GetString("fuel", resourceCulture);
            }
        }
        
        public static string fuelcompmileage {
            get {
                return ResourceManager.GetString("fuelcompmileage", resourceCulture);
            }
        }
        
        public static string fueltype {
            get {
                return ResourceManager.GetString("fueltype", resourceCulture);
            }
        }
        
        public static string fullserviceleasing {
            get {
                return ResourceManager.GetString("fullserviceleasing", resourceCulture);
            }
        }
        
        public static string gridkba21 {
            get {
                return ResourceManager.GetString("gridkba21", resourceCulture);
            }
        }
        
        public static string gridkba22 {
            get {
                return ResourceManager.GetString("gridkba22", resourceCulture);
            }
        }
        
        public static string headquarteradd {
            get {
                return ResourceManager.GetString("headquarteradd", resourceCulture);
            }
        }
        
        public static string home {
            get {
                return ResourceManager.GetString("home", resourceCulture);
            }
        }
        
        public static string houseno {
            get {
                return ResourceManager.GetString("houseno", resourceCulture);
            }
        }
        
        public static string houseNumber {
            get {
                return ResourceManager.GetString("houseNumber", resourceCulture);
            }
        }
        
        public static string hq {
            get {
                return ResourceManager.GetString("hq", resourceCulture);
            }
        }
        
        public static string iBAN {
            get {
                return ResourceManager.GetString("iBAN", resourceCulture);
            }
        }
        
        public static string importfuelcompanydata {
            get {
                return ResourceManager.GetString("importfuelcompanydata", resourceCulture);
            }
        }
        
        public static string inspection {
            get {
                return ResourceManager.GetString("inspection", resourceCulture);
            }
        }
        
        public static string insuranceContactNumber {
            get {
                return ResourceManager.GetString("insuranceContactNumber", resourceCulture);
            }
        }
        
        public static string insuranceDeductible {
            get {
                return ResourceManager.GetString("insuranceDeductible", resourceCulture);
            }
        }
        
        public static string insuranceName {
            get {
                return ResourceManager.GetString("insuranceName", resourceCulture);
            }
        }
        
        public static string InvalidPostCode {
            get {
                return ResourceManager.GetString("InvalidPostCode", resourceCulture);
            }
        }
        
        public static string invoice {
            get {
                return ResourceManager.GetString("invoice", resourceCulture);
            }
        }
        
        public static string invoiceaddress {
            get {
                return ResourceManager.GetString("invoiceaddress", resourceCulture);
            }
        }
        
        public static string invoiceHistory {
            get {
                return ResourceManager.GetString("invoiceHistory", resourceCulture);
            }
        }
        
        public static string invoiceType {
            get {
                return ResourceManager.GetString("invoiceType", resourceCulture);
            }
        }
        
        public static string Isdeliverydefault {
            get {
                return ResourceManager.GetString("Isdeliverydefault", resourceCulture);
            }
        }
        
        public static string Ispickupdefault {
            get {
                return ResourceManager.GetString("Ispickupdefault", resourceCulture);
            }
        }
        
        public static string jobDate {
            get {
                return ResourceManager.GetString("jobDate", resourceCulture);
            }
        }
        
        public static string kba {
            get {
                return ResourceManager.GetString("kba", resourceCulture);
            }
        }
        
        public static string KBA21 {
            get {
                return ResourceManager.GetString("KBA21", resourceCulture);
            }
        }
        
        public static string KBA22 {
            get {
                return ResourceManager.GetString("KBA22", resourceCulture);
            }
        }
        
        public static string KBAwithoutVIN {
            get {
                return ResourceManager.GetString("KBAwithoutVIN", resourceCulture);
            }
        }
        
        public static string lastInspectionDate {
            get {
                return ResourceManager.GetString("lastInspectionDate", resourceCulture);
            }
        }
        
        public static string lastInspectionMileage {
            get {
                return ResourceManager.GetString("lastInspectionMileage", resourceCulture);
            }
        }
        
        public static string lastmileagecollected {
            get {
                return ResourceManager.GetString("lastmileagecollected", resourceCulture);
            }
        }
        
        public static string lastmotdate {
            get {
                return ResourceManager.GetString("lastmotdate", resourceCulture);
            }
        }
        
        public static string lastname {
            get {
                return ResourceManager.GetString("lastname", resourceCulture);
            }
        }
        
        public static string lastupdated {
            get {
                return ResourceManager.GetString("lastupdated", resourceCulture);
            }
        }
        
        public static string lastuvvdate {
            get {
                return ResourceManager.GetString("lastuvvdate", resourceCulture);
            }
        }
        
        public static string leasingcompanies {
            get {
                return ResourceManager.GetString("leasingcompanies", resourceCulture);
            }
        }
        
        public static string leasingcompany {
            get {
                return ResourceManager.GetString("leasingcompany", resourceCulture);
            }
        }
        
        public static string leasingcompanydetails {
            get {
                return ResourceManager.GetString("leasingcompanydetails", resourceCulture);
            }
        }
        
        public static string leasingcompanyname {
            get {
                return ResourceManager.GetString("leasingcompanyname", resourceCulture);
            }
        }
        
        public static string leasingmode {
            get {
                return ResourceManager.GetString("leasingmode", resourceCulture);
            }
        }
        
        public static string leasingType {
            get {
                return ResourceManager.GetString("leasingType", resourceCulture);
            }
        }
        
        public static string leasorno {
            get {
                return ResourceManager.GetString("leasorno", resourceCulture);
            }
        }
        
        public static string leasornumber {
            get {
                return ResourceManager.GetString("leasornumber", resourceCulture);
            }
        }
        
        public static string Licensecontroldate {
            get {
                return ResourceManager.GetString("Licensecontroldate", resourceCulture);
            }
        }
        
        public static string licenseDate {
            get {
                return ResourceManager.GetString("licenseDate", resourceCulture);
            }
        }
        
        public static string licensenumber {
            get {
                return ResourceManager.GetString("licensenumber", resourceCulture);
            }
        }
        
        public static string licenseplate {
            get {
                return ResourceManager.GetString("licenseplate", resourceCulture);
            }
        }
        
        public static string location {
            get {
                return ResourceManager.GetString("location", resourceCulture);
            }
        }
        
        public static string make {
            get {
                return ResourceManager.GetString("make", resourceCulture);
            }
        }
        
        public static string manageEmployee {
            get {
                return ResourceManager.GetString("manageEmployee", resourceCulture);
            }
        }
        
        public static string managerdetails {
            get {
                return ResourceManager.GetString("managerdetails", resourceCulture);
            }
        }
        
        public static string manageremail {
            get {
                return ResourceManager.GetString("manageremail", resourceCulture);
            }
        }
        
        public static string managerOwnedVehicles {
            get {
                return ResourceManager.GetString("managerOwnedVehicles", resourceCulture);
            }
        }
        
        public static string managevehicles {
            get {
                return ResourceManager.GetString("managevehicles", resourceCulture);
            }
        }
        
        public static string manageyourvehicles {
            get {
                return ResourceManager.GetString("manageyourvehicles", resourceCulture);
            }
        }
        
        public static string mileage {
            get {
                return ResourceManager.GetString("mileage", resourceCulture);
            }
        }
        
        public static string mileagepercontract {
            get {
                return ResourceManager.GetString("mileagepercontract", resourceCulture);
            }
        }
        
        public static string mobile {
            get {
                return ResourceManager.GetString("mobile", resourceCulture);
            }
        }
        
        public static string model {
            get {
                return ResourceManager.GetString("model", resourceCulture);
            }
        }
        
        public static string mot {
            get {
                return ResourceManager.GetString("mot", resourceCulture);
            }
        }
        
        public static string motorcode {
            get {
                return ResourceManager.GetString("motorcode", resourceCulture);
            }
        }
        
        public static string myAddresess {
            get {
                return ResourceManager.GetString("myAddresess", resourceCulture);
            }
        }
        
        public static string myvehicle {
            get {
                return ResourceManager.GetString("myvehicle", resourceCulture);
            }
        }
        
        public static string myvehicles {
            get {
                return ResourceManager.GetString("myvehicles", resourceCulture);
            }
        }
        
        public static string name {
            get {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }
        
        public static string Noaddressfound {
            get {
                return ResourceManager.GetString("Noaddressfound", resourceCulture);
            }
        }
        
        public static string noDataDisplay {
            get {
                return ResourceManager.GetString("noDataDisplay", resourceCulture);
            }
        }
        
        public static string owned {
            get {
                return ResourceManager.GetString("owned", resourceCulture);
            }
        }
        
        public static string pastBooking {
            get {
                return ResourceManager.GetString("pastBooking", resourceCulture);
            }
        }
        
        public static string personalinformation {
            get {
                return ResourceManager.GetString("personalinformation", resourceCulture);
            }
        }
        
        public static string phone {
            get {
                return ResourceManager.GetString("phone", resourceCulture);
            }
        }
        
        public static string phonenumber {
            get {
                return ResourceManager.GetString("phonenumber", resourceCulture);
            }
        }
        
        public static string pickupdefault {
            get {
                return ResourceManager.GetString("pickupdefault", resourceCulture);
            }
        }
        
        public static string power {
            get {
                return ResourceManager.GetString("power", resourceCulture);
            }
        }
        
        public static string profile {
            get {
                return ResourceManager.GetString("profile", resourceCulture);
            }
        }
        
        public static string refuelAmount {
            get {
                return ResourceManager.GetString("refuelAmount", resourceCulture);
            }
        }
        
        public static string refuelInvoice {
            get {
                return ResourceManager.GetString("refuelInvoice", resourceCulture);
            }
        }
        
        public static string refuelInvoiceHistory {
            get {
                return ResourceManager.GetString("refuelInvoiceHistory", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string replacementCar {
            get {
                return ResourceManager.GetString("replacementCar", resourceCulture);
            }
        }
        
        public static string replacementCarType {
            get {
                return ResourceManager.GetString("replacementCarType", resourceCulture);
            }
        }
        
        public static string dranerixStorageNumber {
            get {
                return ResourceManager.GetString("dranerixStorageNumber", resourceCulture);
            }
        }
        
        public static string sameAddress {
            get {
                return ResourceManager.GetString("sameAddress", resourceCulture);
            }
        }
        
        public static string selectedWheelAddress {
            get {
                return ResourceManager.GetString("selectedWheelAddress", resourceCulture);
            }
        }
        
        public static string selectLeasingCompany {
            get {
                return ResourceManager.GetString("selectLeasingCompany", resourceCulture);
            }
        }
        
        public static string selectTyreProfile {
            get {
                return ResourceManager.GetString("selectTyreProfile", resourceCulture);
            }
        }
        
        public static string SelectVariant {
            get {
                return ResourceManager.GetString("SelectVariant", resourceCulture);
            }
        }
        
        public static string servicesforapproval {
            get {
                return ResourceManager.GetString("servicesforapproval", resourceCulture);
            }
        }
        
        public static string servicetype {
            get {
                return ResourceManager.GetString("servicetype", resourceCulture);
            }
        }
        
        public static string setDropOffDefault {
            get {
                return ResourceManager.GetString("setDropOffDefault", resourceCulture);
            }
        }
        
        public static string setPickUpDefault {
            get {
                return ResourceManager.GetString("setPickUpDefault", resourceCulture);
            }
        }
        
        public static string StorageDate {
            get {
                return ResourceManager.GetString("StorageDate", resourceCulture);
            }
        }
        
        public static string telephonenumber {
            get {
                return ResourceManager.GetString("telephonenumber", resourceCulture);
            }
        }
        
        public static string tierProtocol {
            get {
                return ResourceManager.GetString("tierProtocol", resourceCulture);
            }
        }
        
        public static string totalmileageincontract {
            get {
                return ResourceManager.GetString("totalmileageincontract", resourceCulture);
            }
        }
        
        public static string type {
            get {
                return ResourceManager.GetString("type", resourceCulture);
            }
        }
        
        public static string typeofcar {
            get {
                return ResourceManager.GetString("typeofcar", resourceCulture);
            }
        }
        
        public static string tyrechange {
            get {
                return ResourceManager.GetString("tyrechange", resourceCulture);
            }
        }
        
        public static string tyreTypes {
            get {
                return ResourceManager.GetString("tyreTypes", resourceCulture);
            }
        }
        
        public static string unassign {
            get {
                return ResourceManager.GetString("unassign", resourceCulture);
            }
        }
        
        public static string unassignManager {
            get {
                return ResourceManager.GetString("unassignManager", resourceCulture);
            }
        }
        
        public static string UpdateAddress {
            get {
                return ResourceManager.GetString("UpdateAddress", resourceCulture);
            }
        }
        
        public static string Uploaddocument {
            get {
                return ResourceManager.GetString("Uploaddocument", resourceCulture);
            }
        }
        
        public static string uploadedBy {
            get {
                return ResourceManager.GetString("uploadedBy", resourceCulture);
            }
        }
        
        public static string uploadedon {
            get {
                return ResourceManager.GetString("uploadedon", resourceCulture);
            }
        }
        
        public static string Uploadfile {
            get {
                return ResourceManager.GetString("Uploadfile", resourceCulture);
            }
        }
        
        public static string variant {
            get {
                return ResourceManager.GetString("variant", resourceCulture);
            }
        }
        
        public static string variantHeader {
            get {
                return ResourceManager.GetString("variantHeader", resourceCulture);
            }
        }
        
        public static string vatnumber {
            get {
                return ResourceManager.GetString("vatnumber", resourceCulture);
            }
        }
        
        public static string vehicle {
            get {
                return ResourceManager.GetString("vehicle", resourceCulture);
            }
        }
        
        public static string vehicleAssigned {
            get {
                return ResourceManager.GetString("vehicleAssigned", resourceCulture);
            }
        }
        
        public static string vehicleclassification {
            get {
                return ResourceManager.GetString("vehicleclassification", resourceCulture);
            }
        }
        
        public static string vehicleidentification {
            get {
                return ResourceManager.GetString("vehicleidentification", resourceCulture);
            }
        }
        
        public static string vehicleinformation {
            get {
                return ResourceManager.GetString("vehicleinformation", resourceCulture);
            }
        }
        
        public static string vehicleManagedBy {
            get {
                return ResourceManager.GetString("vehicleManagedBy", resourceCulture);
            }
        }
        
        public static string vehicleUnassigned {
            get {
                return ResourceManager.GetString("vehicleUnassigned", resourceCulture);
            }
        }
        
        public static string viewdocument {
            get {
                return ResourceManager.GetString("viewdocument", resourceCulture);
            }
        }
        
        public static string viewuploadeddocument {
            get {
                return ResourceManager.GetString("viewuploadeddocument", resourceCulture);
            }
        }
        
        public static string vin {
            get {
                return ResourceManager.GetString("vin", resourceCulture);
            }
        }
        
        public static string wheelInformation {
            get {
                return ResourceManager.GetString("wheelInformation", resourceCulture);
            }
        }
        
        public static string wheelLocationType {
            get {
                return ResourceManager.GetString("wheelLocationType", resourceCulture);
            }
        }
        
        public static string wheelStorageNumber {
            get {
                return ResourceManager.GetString("wheelStorageNumber", resourceCulture);
            }
        }
        
        public static string workshopSystem {
            get {
                return ResourceManager.GetString("workshopSystem", resourceCulture);
            }
        }
    }
}
