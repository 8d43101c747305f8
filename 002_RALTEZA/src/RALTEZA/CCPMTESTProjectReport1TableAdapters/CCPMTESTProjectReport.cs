namespace RALTEZA.CCPMTESTProjectReport1TableAdapters {
 [System.ComponentModel.ToolboxItem(true)]
 [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
 [System.ComponentModel.DesignerCategory("code")]
 [System.ComponentModel.Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
 [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
 [System.ComponentModel.DataObject(true)]
 public class vwProjectTableAdapter : System.ComponentModel.Component {
  private System.Data.SqlClient.SqlDataAdapter _adapter;
  private System.Data.SqlClient.SqlConnection _connection;
  private System.Data.SqlClient.SqlTransaction _transaction;
  private System.Data.SqlClient.SqlCommand[] _commandCollection;
  private bool _clearBeforeFill;

  [System.Diagnostics.DebuggerNonUserCode]
  public vwProjectTableAdapter() {
   ClearBeforeFill = true;
  }

  [System.Diagnostics.DebuggerNonUserCode]
  protected internal System.Data.SqlClient.SqlDataAdapter Adapter {
   get {
    if (_adapter == null) {
     InitAdapter();
    }
    return _adapter;
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  internal System.Data.SqlClient.SqlConnection Connection {
   get {
    if (_connection == null) {
     InitConnection();
    }
    return _connection;
   }
   set {
    _connection = value;
    if (Adapter.InsertCommand != null) {
     Adapter.InsertCommand.Connection = value;
    }
    if (Adapter.DeleteCommand != null) {
     Adapter.DeleteCommand.Connection = value;
    }
    if (Adapter.UpdateCommand != null) {
     Adapter.UpdateCommand.Connection = value;
    }
    for (int i = 0; i < CommandCollection.Length; i++) {
     if (CommandCollection[i] != null) {
      CommandCollection[i].Connection = value;
     }
    }
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  internal System.Data.SqlClient.SqlTransaction Transaction {
   get {
    return _transaction;
   }
   set {
    _transaction = value;
    for (int i = 0; i < CommandCollection.Length; i++) {
     CommandCollection[i].Transaction = _transaction;
    }
    if (Adapter != null && Adapter.DeleteCommand != null) {
     Adapter.DeleteCommand.Transaction = _transaction;
    }
    if (Adapter != null && Adapter.InsertCommand != null) {
     Adapter.InsertCommand.Transaction = _transaction;
    }
    if (Adapter != null && Adapter.UpdateCommand != null) {
     Adapter.UpdateCommand.Transaction = _transaction;
    }
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  protected System.Data.SqlClient.SqlCommand[] CommandCollection {
   get {
    if (_commandCollection == null) {
     InitCommandCollection();
    }
    return _commandCollection;
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  public bool ClearBeforeFill {
   get {
    return _clearBeforeFill;
   }
   set {
    _clearBeforeFill = value;
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  private void InitAdapter() {
   _adapter = new System.Data.SqlClient.SqlDataAdapter();
   System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
   tableMapping.SourceTable = "Table";
   tableMapping.DataSetTable = "vwProject";
   tableMapping.ColumnMappings.Add("ProjectId", "ProjectId");
   tableMapping.ColumnMappings.Add("FileNumber", "FileNumber");
   tableMapping.ColumnMappings.Add("ProjectName", "ProjectName");
   tableMapping.ColumnMappings.Add("StatusId", "StatusId");
   tableMapping.ColumnMappings.Add("Status", "Status");
   tableMapping.ColumnMappings.Add("Summary", "Summary");
   tableMapping.ColumnMappings.Add("Description", "Description");
   tableMapping.ColumnMappings.Add("Latitude", "Latitude");
   tableMapping.ColumnMappings.Add("Longitude", "Longitude");
   tableMapping.ColumnMappings.Add("LocationDescription", "LocationDescription");
   tableMapping.ColumnMappings.Add("Acreage", "Acreage");
   tableMapping.ColumnMappings.Add("SquareMiles", "SquareMiles");
   tableMapping.ColumnMappings.Add("NonCctTrailMiles", "NonCctTrailMiles");
   tableMapping.ColumnMappings.Add("CCTmiles", "CCTmiles");
   tableMapping.ColumnMappings.Add("TrailLinearFeet", "TrailLinearFeet");
   tableMapping.ColumnMappings.Add("StreamMiles", "StreamMiles");
   tableMapping.ColumnMappings.Add("StreamLinearFeet", "StreamLinearFeet");
   tableMapping.ColumnMappings.Add("ProjectNotes", "ProjectNotes");
   tableMapping.ColumnMappings.Add("LastModified", "LastModified");
   tableMapping.ColumnMappings.Add("CreationDate", "CreationDate");
   tableMapping.ColumnMappings.Add("StatusDate", "StatusDate");
   tableMapping.ColumnMappings.Add("Locked", "Locked");
   tableMapping.ColumnMappings.Add("APNNumber", "APNNumber");
   tableMapping.ColumnMappings.Add("ProjectManagerId", "ProjectManagerId");
   tableMapping.ColumnMappings.Add("ProjectManagerCurrent", "ProjectManagerCurrent");
   tableMapping.ColumnMappings.Add("ProjectManagers", "ProjectManagers");
   tableMapping.ColumnMappings.Add("ProjectContractManagers", "ProjectContractManagers");
   tableMapping.ColumnMappings.Add("ProjectCounties", "ProjectCounties");
   tableMapping.ColumnMappings.Add("ProjectRegions", "ProjectRegions");
   tableMapping.ColumnMappings.Add("ProjectTypes", "ProjectTypes");
   tableMapping.ColumnMappings.Add("ProgramTypes", "ProgramTypes");
   tableMapping.ColumnMappings.Add("AssemblyDistricts", "AssemblyDistricts");
   tableMapping.ColumnMappings.Add("SenateDistricts", "SenateDistricts");
   tableMapping.ColumnMappings.Add("CongressionalDistricts", "CongressionalDistricts");
   tableMapping.ColumnMappings.Add("ContractNumbers", "ContractNumbers");
   tableMapping.ColumnMappings.Add("AuthorizationDates", "AuthorizationDates");
   tableMapping.ColumnMappings.Add("AuthorizationTypes", "AuthorizationTypes");
   tableMapping.ColumnMappings.Add("FundingSources", "FundingSources");
   tableMapping.ColumnMappings.Add("FiscalYears", "FiscalYears");
   tableMapping.ColumnMappings.Add("FundingItems", "FundingItems");
   tableMapping.ColumnMappings.Add("Grantees", "Grantees");
   tableMapping.ColumnMappings.Add("StrategicObjectiveNumbers", "StrategicObjectiveNumbers");
   tableMapping.ColumnMappings.Add("StrategicObjectiveMeasurements", "StrategicObjectiveMeasurements");
   tableMapping.ColumnMappings.Add("AuthorizedTotal", "AuthorizedTotal");
   tableMapping.ColumnMappings.Add("ReservedTotal", "ReservedTotal");
   tableMapping.ColumnMappings.Add("MatchingTotal", "MatchingTotal");
   tableMapping.ColumnMappings.Add("GrantTotal", "GrantTotal");
   tableMapping.ColumnMappings.Add("ConservancyNetAmount", "ConservancyNetAmount");
   tableMapping.ColumnMappings.Add("ProjectTotal", "ProjectTotal");
   tableMapping.ColumnMappings.Add("EncumberedTotal", "EncumberedTotal");
   tableMapping.ColumnMappings.Add("EncumberedUnspentTotal", "EncumberedUnspentTotal");
   tableMapping.ColumnMappings.Add("UnencumberedTotal", "UnencumberedTotal");
   tableMapping.ColumnMappings.Add("ProjectCities", "ProjectCities");
   tableMapping.ColumnMappings.Add("Links", "Links");
   tableMapping.ColumnMappings.Add("Images", "Images");
   tableMapping.ColumnMappings.Add("RelatedProject", "RelatedProject");
   tableMapping.ColumnMappings.Add("OrgGrantee", "OrgGrantee");
   tableMapping.ColumnMappings.Add("MatchingFundOrg", "MatchingFundOrg");
   tableMapping.ColumnMappings.Add("ProjectGrantees", "ProjectGrantees");
   tableMapping.ColumnMappings.Add("ProjectFundingSource", "ProjectFundingSource");
   tableMapping.ColumnMappings.Add("ProjectAttorney", "ProjectAttorney");
   tableMapping.ColumnMappings.Add("ReimbTotal", "ReimbTotal");
   tableMapping.ColumnMappings.Add("RepaidToDateTotal", "RepaidToDateTotal");
   _adapter.TableMappings.Add(tableMapping);
  }

  [System.Diagnostics.DebuggerNonUserCode]
  private void InitConnection() {
   _connection = new System.Data.SqlClient.SqlConnection();
   _connection.ConnectionString = RALTEZA.Properties.Settings.Default.CCPMTESTConnectionString;
  }

  [System.Diagnostics.DebuggerNonUserCode]
  private void InitCommandCollection() {
   _commandCollection = new System.Data.SqlClient.SqlCommand[2];
   _commandCollection[0] = new System.Data.SqlClient.SqlCommand();
   _commandCollection[0].Connection = Connection;
   _commandCollection[0].CommandText = "SELECT ProjectId, FileNumber, ProjectName, StatusId, Status, Summary, Description, Latitude, Longitude, LocationDescription, Acreage, SquareMiles, NonCctTrailMiles, CCTmiles, TrailLinearFeet, StreamMiles, StreamLinearFeet, ProjectNotes, LastModified, CreationDate, StatusDate, Locked, APNNumber, ProjectManagerId, ProjectManagerCurrent, ProjectManagers, ProjectContractManagers, ProjectCounties, ProjectRegions, ProjectTypes, ProgramTypes, AssemblyDistricts, SenateDistricts, CongressionalDistricts, ContractNumbers, AuthorizationDates, AuthorizationTypes, FundingSources, FiscalYears, FundingItems, Grantees, StrategicObjectiveNumbers, StrategicObjectiveMeasurements, AuthorizedTotal, ReservedTotal, MatchingTotal, GrantTotal, ConservancyNetAmount, ProjectTotal, EncumberedTotal, EncumberedUnspentTotal, UnencumberedTotal, ProjectCities, Links, Images, RelatedProject, OrgGrantee, MatchingFundOrg, ProjectGrantees, ProjectFundingSource, ProjectAttorney, ReimbTotal, RepaidToDateTotal FROM dbo.vwProject";
   _commandCollection[0].CommandType = System.Data.CommandType.Text;
   _commandCollection[1] = new System.Data.SqlClient.SqlCommand();
   _commandCollection[1].Connection = Connection;
   _commandCollection[1].CommandText = "SELECT ProjectId, FileNumber, ProjectName, StatusId, Status, Summary, Description, Latitude, Longitude, LocationDescription, Acreage, SquareMiles, NonCctTrailMiles, CCTmiles, TrailLinearFeet, StreamMiles, StreamLinearFeet, ProjectNotes, LastModified, CreationDate, StatusDate, Locked, APNNumber, ProjectManagerId, ProjectManagerCurrent, ProjectManagers, ProjectContractManagers, ProjectCounties, ProjectRegions, ProjectTypes, ProgramTypes, AssemblyDistricts, SenateDistricts, CongressionalDistricts, ContractNumbers, AuthorizationDates, AuthorizationTypes, FundingSources, FiscalYears, FundingItems, Grantees, StrategicObjectiveNumbers, StrategicObjectiveMeasurements, AuthorizedTotal, ReservedTotal, MatchingTotal, GrantTotal, ConservancyNetAmount, ProjectTotal, EncumberedTotal, EncumberedUnspentTotal, UnencumberedTotal, ProjectCities, Links, Images, RelatedProject, OrgGrantee, MatchingFundOrg, ProjectGrantees, ProjectFundingSource, ProjectAttorney, ReimbTotal, RepaidToDateTotal FROM dbo.vwProject where ProjectId = @ProjectId";
   _commandCollection[1].CommandType = System.Data.CommandType.Text;
   _commandCollection[1].Parameters.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, 0, 0, "ProjectId", System.Data.DataRowVersion.Current, false, null, "", "", ""));
  }

  [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
  [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Fill, true)]
  [System.Diagnostics.DebuggerNonUserCode]
  public virtual int Fill(CCPMTESTProjectReport1.vwProjectDataTable dataTable) {
   Adapter.SelectCommand = CommandCollection[0];
   if (ClearBeforeFill) {
    dataTable.Clear();
   }
   int returnValue = Adapter.Fill(dataTable);
   return returnValue;
  }

  [System.Diagnostics.DebuggerNonUserCode]
  [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, true)]
  [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
  public virtual CCPMTESTProjectReport1.vwProjectDataTable GetData() {
   Adapter.SelectCommand = CommandCollection[0];
   CCPMTESTProjectReport1.vwProjectDataTable dataTable = new CCPMTESTProjectReport1.vwProjectDataTable();
   Adapter.Fill(dataTable);
   return dataTable;
  }

  [System.Diagnostics.DebuggerNonUserCode]
  [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
  [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Fill, false)]
  public virtual int FillBy(CCPMTESTProjectReport1.vwProjectDataTable dataTable, int ProjectId) {
   Adapter.SelectCommand = CommandCollection[1];
   Adapter.SelectCommand.Parameters[0].Value = ProjectId;
   if (ClearBeforeFill) {
    dataTable.Clear();
   }
   int returnValue = Adapter.Fill(dataTable);
   return returnValue;
  }

  [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
  [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
  [System.Diagnostics.DebuggerNonUserCode]
  public virtual CCPMTESTProjectReport1.vwProjectDataTable GetDataBy(int ProjectId) {
   Adapter.SelectCommand = CommandCollection[1];
   Adapter.SelectCommand.Parameters[0].Value = ProjectId;
   CCPMTESTProjectReport1.vwProjectDataTable dataTable = new CCPMTESTProjectReport1.vwProjectDataTable();
   Adapter.Fill(dataTable);
   return dataTable;
  }
 }
}

namespace RALTEZA.CCPMTESTProjectReport1TableAdapters {
 [System.ComponentModel.DesignerCategory("code")]
 [System.ComponentModel.Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
 [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
 [System.ComponentModel.DataObject(true)]
 [System.ComponentModel.ToolboxItem(true)]
 [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
 public class vwProjectAuthorizationsTableAdapter : System.ComponentModel.Component {
  private System.Data.SqlClient.SqlDataAdapter _adapter;
  private System.Data.SqlClient.SqlConnection _connection;
  private System.Data.SqlClient.SqlTransaction _transaction;
  private System.Data.SqlClient.SqlCommand[] _commandCollection;
  private bool _clearBeforeFill;

  [System.Diagnostics.DebuggerNonUserCode]
  public vwProjectAuthorizationsTableAdapter() {
   ClearBeforeFill = true;
  }

  [System.Diagnostics.DebuggerNonUserCode]
  protected internal System.Data.SqlClient.SqlDataAdapter Adapter {
   get {
    if (_adapter == null) {
     InitAdapter();
    }
    return _adapter;
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  internal System.Data.SqlClient.SqlConnection Connection {
   get {
    if (_connection == null) {
     InitConnection();
    }
    return _connection;
   }
   set {
    _connection = value;
    if (Adapter.InsertCommand != null) {
     Adapter.InsertCommand.Connection = value;
    }
    if (Adapter.DeleteCommand != null) {
     Adapter.DeleteCommand.Connection = value;
    }
    if (Adapter.UpdateCommand != null) {
     Adapter.UpdateCommand.Connection = value;
    }
    for (int i = 0; i < CommandCollection.Length; i++) {
     if (CommandCollection[i] != null) {
      CommandCollection[i].Connection = value;
     }
    }
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  internal System.Data.SqlClient.SqlTransaction Transaction {
   get {
    return _transaction;
   }
   set {
    _transaction = value;
    for (int i = 0; i < CommandCollection.Length; i++) {
     CommandCollection[i].Transaction = _transaction;
    }
    if (Adapter != null && Adapter.DeleteCommand != null) {
     Adapter.DeleteCommand.Transaction = _transaction;
    }
    if (Adapter != null && Adapter.InsertCommand != null) {
     Adapter.InsertCommand.Transaction = _transaction;
    }
    if (Adapter != null && Adapter.UpdateCommand != null) {
     Adapter.UpdateCommand.Transaction = _transaction;
    }
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  protected System.Data.SqlClient.SqlCommand[] CommandCollection {
   get {
    if (_commandCollection == null) {
     InitCommandCollection();
    }
    return _commandCollection;
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  public bool ClearBeforeFill {
   get {
    return _clearBeforeFill;
   }
   set {
    _clearBeforeFill = value;
   }
  }

  [System.Diagnostics.DebuggerNonUserCode]
  private void InitAdapter() {
   _adapter = new System.Data.SqlClient.SqlDataAdapter();
   System.Data.Common.DataTableMapping tableMapping = new System.Data.Common.DataTableMapping();
   tableMapping.SourceTable = "Table";
   tableMapping.DataSetTable = "vwProjectAuthorizations";
   tableMapping.ColumnMappings.Add("ProjectId", "ProjectId");
   tableMapping.ColumnMappings.Add("AuthorizationId", "AuthorizationId");
   tableMapping.ColumnMappings.Add("AuthorizedBy", "AuthorizedBy");
   tableMapping.ColumnMappings.Add("AuthorizationDate", "AuthorizationDate");
   tableMapping.ColumnMappings.Add("Amount", "Amount");
   tableMapping.ColumnMappings.Add("Notes", "Notes");
   _adapter.TableMappings.Add(tableMapping);
  }

  [System.Diagnostics.DebuggerNonUserCode]
  private void InitConnection() {
   _connection = new System.Data.SqlClient.SqlConnection();
   _connection.ConnectionString = RALTEZA.Properties.Settings.Default.CCPMTESTConnectionStringDev;
  }

  [System.Diagnostics.DebuggerNonUserCode]
  private void InitCommandCollection() {
   _commandCollection = new System.Data.SqlClient.SqlCommand[1];
   _commandCollection[0] = new System.Data.SqlClient.SqlCommand();
   _commandCollection[0].Connection = Connection;
   _commandCollection[0].CommandText = "SELECT ProjectId, AuthorizationId, AuthorizedBy, AuthorizationDate, Amount, Notes FROM dbo.vwProjectAuthorizations\r\nWHERE ProjectId = @ProjectId";
   _commandCollection[0].CommandType = System.Data.CommandType.Text;
   _commandCollection[0].Parameters.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, 0, 0, "ProjectId", System.Data.DataRowVersion.Current, false, null, "", "", ""));
  }

  [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
  [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Fill, true)]
  [System.Diagnostics.DebuggerNonUserCode]
  public virtual int Fill(CCPMTESTProjectReport1.vwProjectAuthorizationsDataTable dataTable, int ProjectId) {
   Adapter.SelectCommand = CommandCollection[0];
   Adapter.SelectCommand.Parameters[0].Value = ProjectId;
   if (ClearBeforeFill) {
    dataTable.Clear();
   }
   int returnValue = Adapter.Fill(dataTable);
   return returnValue;
  }

  [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
  [System.Diagnostics.DebuggerNonUserCode]
  [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, true)]
  public virtual CCPMTESTProjectReport1.vwProjectAuthorizationsDataTable GetData(int ProjectId) {
   Adapter.SelectCommand = CommandCollection[0];
   Adapter.SelectCommand.Parameters[0].Value = ProjectId;
   CCPMTESTProjectReport1.vwProjectAuthorizationsDataTable dataTable = new CCPMTESTProjectReport1.vwProjectAuthorizationsDataTable();
   Adapter.Fill(dataTable);
   return dataTable;
  }
 }
}
