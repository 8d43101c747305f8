namespace RALTEZA {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("CCPMTESTDataSet2")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class CCPMTESTDataSet2 : global::System.Data.DataSet {
        
        private vwProjectDataTable tablevwProject;

        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CCPMTESTDataSet2() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected CCPMTESTDataSet2(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["vwProject"] != null)) {
                    base.Tables.Add(new vwProjectDataTable(ds.Tables["vwProject"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public vwProjectDataTable vwProject {
            get {
                return this.tablevwProject;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            CCPMTESTDataSet2 cln = ((CCPMTESTDataSet2)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["vwProject"] != null)) {
                    base.Tables.Add(new vwProjectDataTable(ds.Tables["vwProject"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tablevwProject = ((vwProjectDataTable)(base.Tables["vwProject"]));
            if ((initTable == true)) {
                if ((this.tablevwProject != null)) {
                    this.tablevwProject.InitVars();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "CCPMTESTDataSet2";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/CCPMTESTDataSet2.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tablevwProject = new vwProjectDataTable();
            base.Tables.Add(this.tablevwProject);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializevwProject() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            CCPMTESTDataSet2 ds = new CCPMTESTDataSet2();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace)) {
                global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                try {
                    global::System.Xml.Schema.XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                        schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length)) {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); ) {
                                ;
                            }
                            if ((s1.Position == s1.Length)) {
                                return type;
                            }
                        }
                    }
                }
                finally {
                    if ((s1 != null)) {
                        s1.Close();
                    }
                    if ((s2 != null)) {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
        
        public delegate void vwProjectRowChangeEventHandler(object sender, vwProjectRowChangeEvent e);
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class vwProjectDataTable : global::System.Data.TypedTableBase<vwProjectRow> {
            
            private global::System.Data.DataColumn columnProjectId;
            
            private global::System.Data.DataColumn columnFileNumber;
            
            private global::System.Data.DataColumn columnProjectName;
            
            private global::System.Data.DataColumn columnStatusId;
            
            private global::System.Data.DataColumn columnStatus;
            
            private global::System.Data.DataColumn columnSummary;
            
            private global::System.Data.DataColumn columnDescription;
            
            private global::System.Data.DataColumn columnLatitude;
            
            private global::System.Data.DataColumn columnLongitude;
            
            private global::System.Data.DataColumn columnLocationDescription;
            
            private global::System.Data.DataColumn columnAcreage;
            
            private global::System.Data.DataColumn columnSquareMiles;
            
            private global::System.Data.DataColumn columnNonCctTrailMiles;
            
            private global::System.Data.DataColumn columnCCTmiles;
            
            private global::System.Data.DataColumn columnTrailLinearFeet;
            
            private global::System.Data.DataColumn columnStreamMiles;
            
            private global::System.Data.DataColumn columnStreamLinearFeet;
            
            private global::System.Data.DataColumn columnProjectNotes;
            
            private global::System.Data.DataColumn columnLastModified;
            
            private global::System.Data.DataColumn columnCreationDate;
            
            private global::System.Data.DataColumn columnStatusDate;
            
            private global::System.Data.DataColumn columnLocked;
            
            private global::System.Data.DataColumn columnAPNNumber;
            
            private global::System.Data.DataColumn columnProjectManagerId;
            
            private global::System.Data.DataColumn columnProjectManagerCurrent;
            
            private global::System.Data.DataColumn columnProjectManagers;
            
            private global::System.Data.DataColumn columnProjectContractManagers;
            
            private global::System.Data.DataColumn columnProjectCounties;
            
            private global::System.Data.DataColumn columnProjectRegions;
            
            private global::System.Data.DataColumn columnProjectTypes;
            
            private global::System.Data.DataColumn columnProgramTypes;
            
            private global::System.Data.DataColumn columnAssemblyDistricts;
            
            private global::System.Data.DataColumn columnSenateDistricts;
            
            private global::System.Data.DataColumn columnCongressionalDistricts;
            
            private global::System.Data.DataColumn columnContractNumbers;
            
            private global::System.Data.DataColumn columnAuthorizationDates;
            
            private global::System.Data.DataColumn columnAuthorizationTypes;
            
            private global::System.Data.DataColumn columnFundingSources;
            
            private global::System.Data.DataColumn columnFiscalYears;
            
            private global::System.Data.DataColumn columnFundingItems;
            
            private global::System.Data.DataColumn columnGrantees;
            
            private global::System.Data.DataColumn columnStrategicObjectiveNumbers;
            
            private global::System.Data.DataColumn columnStrategicObjectiveMeasurements;
            
            private global::System.Data.DataColumn columnAuthorizedTotal;
            
            private global::System.Data.DataColumn columnReservedTotal;
            
            private global::System.Data.DataColumn columnMatchingTotal;
            
            private global::System.Data.DataColumn columnGrantTotal;
            
            private global::System.Data.DataColumn columnConservancyNetAmount;
            
            private global::System.Data.DataColumn columnProjectTotal;
            
            private global::System.Data.DataColumn columnEncumberedTotal;
            
            private global::System.Data.DataColumn columnEncumberedUnspentTotal;
            
            private global::System.Data.DataColumn columnUnencumberedTotal;
            
            private global::System.Data.DataColumn columnProjectCities;
            
            private global::System.Data.DataColumn columnLinks;
            
            private global::System.Data.DataColumn columnImages;
            
            private global::System.Data.DataColumn columnRelatedProject;
            
            private global::System.Data.DataColumn columnOrgGrantee;
            
            private global::System.Data.DataColumn columnMatchingFundOrg;
            
            private global::System.Data.DataColumn columnProjectGrantees;
            
            private global::System.Data.DataColumn columnProjectFundingSource;
            
            private global::System.Data.DataColumn columnProjectAttorney;
            
            private global::System.Data.DataColumn columnReimbTotal;
            
            private global::System.Data.DataColumn columnRepaidToDateTotal;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public vwProjectDataTable() {
                this.TableName = "vwProject";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal vwProjectDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected vwProjectDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectIdColumn {
                get {
                    return this.columnProjectId;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FileNumberColumn {
                get {
                    return this.columnFileNumber;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectNameColumn {
                get {
                    return this.columnProjectName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StatusIdColumn {
                get {
                    return this.columnStatusId;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StatusColumn {
                get {
                    return this.columnStatus;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SummaryColumn {
                get {
                    return this.columnSummary;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LatitudeColumn {
                get {
                    return this.columnLatitude;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LongitudeColumn {
                get {
                    return this.columnLongitude;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LocationDescriptionColumn {
                get {
                    return this.columnLocationDescription;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AcreageColumn {
                get {
                    return this.columnAcreage;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SquareMilesColumn {
                get {
                    return this.columnSquareMiles;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NonCctTrailMilesColumn {
                get {
                    return this.columnNonCctTrailMiles;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CCTmilesColumn {
                get {
                    return this.columnCCTmiles;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TrailLinearFeetColumn {
                get {
                    return this.columnTrailLinearFeet;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StreamMilesColumn {
                get {
                    return this.columnStreamMiles;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StreamLinearFeetColumn {
                get {
                    return this.columnStreamLinearFeet;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectNotesColumn {
                get {
                    return this.columnProjectNotes;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LastModifiedColumn {
                get {
                    return this.columnLastModified;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CreationDateColumn {
                get {
                    return this.columnCreationDate;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StatusDateColumn {
                get {
                    return this.columnStatusDate;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LockedColumn {
                get {
                    return this.columnLocked;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn APNNumberColumn {
                get {
                    return this.columnAPNNumber;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectManagerIdColumn {
                get {
                    return this.columnProjectManagerId;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectManagerCurrentColumn {
                get {
                    return this.columnProjectManagerCurrent;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectManagersColumn {
                get {
                    return this.columnProjectManagers;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectContractManagersColumn {
                get {
                    return this.columnProjectContractManagers;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectCountiesColumn {
                get {
                    return this.columnProjectCounties;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectRegionsColumn {
                get {
                    return this.columnProjectRegions;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectTypesColumn {
                get {
                    return this.columnProjectTypes;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProgramTypesColumn {
                get {
                    return this.columnProgramTypes;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AssemblyDistrictsColumn {
                get {
                    return this.columnAssemblyDistricts;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SenateDistrictsColumn {
                get {
                    return this.columnSenateDistricts;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CongressionalDistrictsColumn {
                get {
                    return this.columnCongressionalDistricts;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ContractNumbersColumn {
                get {
                    return this.columnContractNumbers;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AuthorizationDatesColumn {
                get {
                    return this.columnAuthorizationDates;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AuthorizationTypesColumn {
                get {
                    return this.columnAuthorizationTypes;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FundingSourcesColumn {
                get {
                    return this.columnFundingSources;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FiscalYearsColumn {
                get {
                    return this.columnFiscalYears;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FundingItemsColumn {
                get {
                    return this.columnFundingItems;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GranteesColumn {
                get {
                    return this.columnGrantees;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StrategicObjectiveNumbersColumn {
                get {
                    return this.columnStrategicObjectiveNumbers;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StrategicObjectiveMeasurementsColumn {
                get {
                    return this.columnStrategicObjectiveMeasurements;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AuthorizedTotalColumn {
                get {
                    return this.columnAuthorizedTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ReservedTotalColumn {
                get {
                    return this.columnReservedTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MatchingTotalColumn {
                get {
                    return this.columnMatchingTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GrantTotalColumn {
                get {
                    return this.columnGrantTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ConservancyNetAmountColumn {
                get {
                    return this.columnConservancyNetAmount;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectTotalColumn {
                get {
                    return this.columnProjectTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EncumberedTotalColumn {
                get {
                    return this.columnEncumberedTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EncumberedUnspentTotalColumn {
                get {
                    return this.columnEncumberedUnspentTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UnencumberedTotalColumn {
                get {
                    return this.columnUnencumberedTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectCitiesColumn {
                get {
                    return this.columnProjectCities;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LinksColumn {
                get {
                    return this.columnLinks;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ImagesColumn {
                get {
                    return this.columnImages;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RelatedProjectColumn {
                get {
                    return this.columnRelatedProject;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OrgGranteeColumn {
                get {
                    return this.columnOrgGrantee;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MatchingFundOrgColumn {
                get {
                    return this.columnMatchingFundOrg;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectGranteesColumn {
                get {
                    return this.columnProjectGrantees;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectFundingSourceColumn {
                get {
                    return this.columnProjectFundingSource;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ProjectAttorneyColumn {
                get {
                    return this.columnProjectAttorney;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ReimbTotalColumn {
                get {
                    return this.columnReimbTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RepaidToDateTotalColumn {
                get {
                    return this.columnRepaidToDateTotal;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public vwProjectRow this[int index] {
                get {
                    return ((vwProjectRow)(this.Rows[index]));
                }
            }

            public event vwProjectRowChangeEventHandler vwProjectRowChanging;
            
            public event vwProjectRowChangeEventHandler vwProjectRowChanged;
            
            public event vwProjectRowChangeEventHandler vwProjectRowDeleting;
            
            public event vwProjectRowChangeEventHandler vwProjectRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddvwProjectRow(vwProjectRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public vwProjectRow AddvwProjectRow(int ProjectId, string FileNumber, string ProjectName, int StatusId, string Status, string Summary, string Description, decimal Latitude, decimal Longitude, string LocationDescription, decimal Acreage, decimal SquareMiles, decimal NonCctTrailMiles, decimal CCTmiles, decimal TrailLinearFeet, decimal StreamMiles, decimal StreamLinearFeet, string ProjectNotes, System.DateTime LastModified, System.DateTime CreationDate, System.DateTime StatusDate, bool Locked, string APNNumber, int ProjectManagerId, string ProjectManagerCurrent, string ProjectManagers, string ProjectContractManagers, string ProjectCounties, string ProjectRegions, string ProjectTypes, string ProgramTypes, string AssemblyDistricts, string SenateDistricts, string CongressionalDistricts, string ContractNumbers, string AuthorizationDates, string AuthorizationTypes, string FundingSources, string FiscalYears, string FundingItems, string Grantees, string StrategicObjectiveNumbers, string StrategicObjectiveMeasurements, decimal AuthorizedTotal, decimal ReservedTotal, decimal MatchingTotal, decimal GrantTotal, decimal ConservancyNetAmount, decimal ProjectTotal, decimal EncumberedTotal, decimal EncumberedUnspentTotal, decimal UnencumberedTotal, string ProjectCities, string Links, string Images, string RelatedProject, string OrgGrantee, string MatchingFundOrg, string ProjectGrantees, string ProjectFundingSource, string ProjectAttorney, decimal ReimbTotal, decimal RepaidToDateTotal) {
                vwProjectRow rowvwProjectRow = ((vwProjectRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ProjectId,
                        FileNumber,
                        ProjectName,
                        StatusId,
                        Status,
                        Summary,
                        Description,
                        Latitude,
                        Longitude,
                        LocationDescription,
                        Acreage,
                        SquareMiles,
                        NonCctTrailMiles,
                        CCTmiles,
                        TrailLinearFeet,
                        StreamMiles,
                        StreamLinearFeet,
                        ProjectNotes,
                        LastModified,
                        CreationDate,
                        StatusDate,
                        Locked,
                        APNNumber,
                        ProjectManagerId,
                        ProjectManagerCurrent,
                        ProjectManagers,
                        ProjectContractManagers,
                        ProjectCounties,
                        ProjectRegions,
                        ProjectTypes,
                        ProgramTypes,
                        AssemblyDistricts,
                        SenateDistricts,
                        CongressionalDistricts,
                        ContractNumbers,
                        AuthorizationDates,
                        AuthorizationTypes,
                        FundingSources,
                        FiscalYears,
                        FundingItems,
                        Grantees,
                        StrategicObjectiveNumbers,
                        StrategicObjectiveMeasurements,
                        AuthorizedTotal,
                        ReservedTotal,
                        MatchingTotal,
                        GrantTotal,
                        ConservancyNetAmount,
                        ProjectTotal,
                        EncumberedTotal,
                        EncumberedUnspentTotal,
                        UnencumberedTotal,
                        ProjectCities,
                        Links,
                        Images,
                        RelatedProject,
                        OrgGrantee,
                        MatchingFundOrg,
                        ProjectGrantees,
                        ProjectFundingSource,
                        ProjectAttorney,
                        ReimbTotal,
                        RepaidToDateTotal};
                rowvwProjectRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowvwProjectRow);
                return rowvwProjectRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                vwProjectDataTable cln = ((vwProjectDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new vwProjectDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnProjectId = base.Columns["ProjectId"];
                this.columnFileNumber = base.Columns["FileNumber"];
                this.columnProjectName = base.Columns["ProjectName"];
                this.columnStatusId = base.Columns["StatusId"];
                this.columnStatus = base.Columns["Status"];
                this.columnSummary = base.Columns["Summary"];
                this.columnDescription = base.Columns["Description"];
                this.columnLatitude = base.Columns["Latitude"];
                this.columnLongitude = base.Columns["Longitude"];
                this.columnLocationDescription = base.Columns["LocationDescription"];
                this.columnAcreage = base.Columns["Acreage"];
                this.columnSquareMiles = base.Columns["SquareMiles"];
                this.columnNonCctTrailMiles = base.Columns["NonCctTrailMiles"];
                this.columnCCTmiles = base.Columns["CCTmiles"];
                this.columnTrailLinearFeet = base.Columns["TrailLinearFeet"];
                this.columnStreamMiles = base.Columns["StreamMiles"];
                this.columnStreamLinearFeet = base.Columns["StreamLinearFeet"];
                this.columnProjectNotes = base.Columns["ProjectNotes"];
                this.columnLastModified = base.Columns["LastModified"];
                this.columnCreationDate = base.Columns["CreationDate"];
                this.columnStatusDate = base.Columns["StatusDate"];
                this.columnLocked = base.Columns["Locked"];
                this.columnAPNNumber = base.Columns["APNNumber"];
                this.columnProjectManagerId = base.Columns["ProjectManagerId"];
                this.columnProjectManagerCurrent = base.Columns["ProjectManagerCurrent"];
                this.columnProjectManagers = base.Columns["ProjectManagers"];
                this.columnProjectContractManagers = base.Columns["ProjectContractManagers"];
                this.columnProjectCounties = base.Columns["ProjectCounties"];
                this.columnProjectRegions = base.Columns["ProjectRegions"];
                this.columnProjectTypes = base.Columns["ProjectTypes"];
                this.columnProgramTypes = base.Columns["ProgramTypes"];
                this.columnAssemblyDistricts = base.Columns["AssemblyDistricts"];
                this.columnSenateDistricts = base.Columns["SenateDistricts"];
                this.columnCongressionalDistricts = base.Columns["CongressionalDistricts"];
                this.columnContractNumbers = base.Columns["ContractNumbers"];
                this.columnAuthorizationDates = base.Columns["AuthorizationDates"];
                this.columnAuthorizationTypes = base.Columns["AuthorizationTypes"];
                this.columnFundingSources = base.Columns["FundingSources"];
                this.columnFiscalYears = base.Columns["FiscalYears"];
                this.columnFundingItems = base.Columns["FundingItems"];
                this.columnGrantees = base.Columns["Grantees"];
                this.columnStrategicObjectiveNumbers = base.Columns["StrategicObjectiveNumbers"];
                this.columnStrategicObjectiveMeasurements = base.Columns["StrategicObjectiveMeasurements"];
                this.columnAuthorizedTotal = base.Columns["AuthorizedTotal"];
                this.columnReservedTotal = base.Columns["ReservedTotal"];
                this.columnMatchingTotal = base.Columns["MatchingTotal"];
                this.columnGrantTotal = base.Columns["GrantTotal"];
                this.columnConservancyNetAmount = base.Columns["ConservancyNetAmount"];
                this.columnProjectTotal = base.Columns["ProjectTotal"];
                this.columnEncumberedTotal = base.Columns["EncumberedTotal"];
                this.columnEncumberedUnspentTotal = base.Columns["EncumberedUnspentTotal"];
                this.columnUnencumberedTotal = base.Columns["UnencumberedTotal"];
                this.columnProjectCities = base.Columns["ProjectCities"];
                this.columnLinks = base.Columns["Links"];
                this.columnImages = base.Columns["Images"];
                this.columnRelatedProject = base.Columns["RelatedProject"];
                this.columnOrgGrantee = base.Columns["OrgGrantee"];
                this.columnMatchingFundOrg = base.Columns["MatchingFundOrg"];
                this.columnProjectGrantees = base.Columns["ProjectGrantees"];
                this.columnProjectFundingSource = base.Columns["ProjectFundingSource"];
                this.columnProjectAttorney = base.Columns["ProjectAttorney"];
                this.columnReimbTotal = base.Columns["ReimbTotal"];
                this.columnRepaidToDateTotal = base.Columns["RepaidToDateTotal"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnProjectId = new global::System.Data.DataColumn("ProjectId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectId);
                this.columnFileNumber = new global::System.Data.DataColumn("FileNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileNumber);
                this.columnProjectName = new global::System.Data.DataColumn("ProjectName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectName);
                this.columnStatusId = new global::System.Data.DataColumn("StatusId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStatusId);
                this.columnStatus = new global::System.Data.DataColumn("Status", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStatus);
                this.columnSummary = new global::System.Data.DataColumn("Summary", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSummary);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnLatitude = new global::System.Data.DataColumn("Latitude", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLatitude);
                this.columnLongitude = new global::System.Data.DataColumn("Longitude", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLongitude);
                this.columnLocationDescription = new global::System.Data.DataColumn("LocationDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocationDescription);
                this.columnAcreage = new global::System.Data.DataColumn("Acreage", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAcreage);
                this.columnSquareMiles = new global::System.Data.DataColumn("SquareMiles", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSquareMiles);
                this.columnNonCctTrailMiles = new global::System.Data.DataColumn("NonCctTrailMiles", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNonCctTrailMiles);
                this.columnCCTmiles = new global::System.Data.DataColumn("CCTmiles", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCCTmiles);
                this.columnTrailLinearFeet = new global::System.Data.DataColumn("TrailLinearFeet", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrailLinearFeet);
                this.columnStreamMiles = new global::System.Data.DataColumn("StreamMiles", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStreamMiles);
                this.columnStreamLinearFeet = new global::System.Data.DataColumn("StreamLinearFeet", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStreamLinearFeet);
                this.columnProjectNotes = new global::System.Data.DataColumn("ProjectNotes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectNotes);
                this.columnLastModified = new global::System.Data.DataColumn("LastModified", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastModified);
                this.columnCreationDate = new global::System.Data.DataColumn("CreationDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCreationDate);
                this.columnStatusDate = new global::System.Data.DataColumn("StatusDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStatusDate);
                this.columnLocked = new global::System.Data.DataColumn("Locked", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocked);
                this.columnAPNNumber = new global::System.Data.DataColumn("APNNumber", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAPNNumber);
                this.columnProjectManagerId = new global::System.Data.DataColumn("ProjectManagerId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectManagerId);
                this.columnProjectManagerCurrent = new global::System.Data.DataColumn("ProjectManagerCurrent", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectManagerCurrent);
                this.columnProjectManagers = new global::System.Data.DataColumn("ProjectManagers", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectManagers);
                this.columnProjectContractManagers = new global::System.Data.DataColumn("ProjectContractManagers", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectContractManagers);
                this.columnProjectCounties = new global::System.Data.DataColumn("ProjectCounties", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectCounties);
                this.columnProjectRegions = new global::System.Data.DataColumn("ProjectRegions", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectRegions);
                this.columnProjectTypes = new global::System.Data.DataColumn("ProjectTypes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectTypes);
                this.columnProgramTypes = new global::System.Data.DataColumn("ProgramTypes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProgramTypes);
                this.columnAssemblyDistricts = new global::System.Data.DataColumn("AssemblyDistricts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAssemblyDistricts);
                this.columnSenateDistricts = new global::System.Data.DataColumn("SenateDistricts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSenateDistricts);
                this.columnCongressionalDistricts = new global::System.Data.DataColumn("CongressionalDistricts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCongressionalDistricts);
                this.columnContractNumbers = new global::System.Data.DataColumn("ContractNumbers", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnContractNumbers);
                this.columnAuthorizationDates = new global::System.Data.DataColumn("AuthorizationDates", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuthorizationDates);
                this.columnAuthorizationTypes = new global::System.Data.DataColumn("AuthorizationTypes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuthorizationTypes);
                this.columnFundingSources = new global::System.Data.DataColumn("FundingSources", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFundingSources);
                this.columnFiscalYears = new global::System.Data.DataColumn("FiscalYears", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFiscalYears);
                this.columnFundingItems = new global::System.Data.DataColumn("FundingItems", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFundingItems);
                this.columnGrantees = new global::System.Data.DataColumn("Grantees", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGrantees);
                this.columnStrategicObjectiveNumbers = new global::System.Data.DataColumn("StrategicObjectiveNumbers", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrategicObjectiveNumbers);
                this.columnStrategicObjectiveMeasurements = new global::System.Data.DataColumn("StrategicObjectiveMeasurements", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrategicObjectiveMeasurements);
                this.columnAuthorizedTotal = new global::System.Data.DataColumn("AuthorizedTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuthorizedTotal);
                this.columnReservedTotal = new global::System.Data.DataColumn("ReservedTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReservedTotal);
                this.columnMatchingTotal = new global::System.Data.DataColumn("MatchingTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatchingTotal);
                this.columnGrantTotal = new global::System.Data.DataColumn("GrantTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGrantTotal);
                this.columnConservancyNetAmount = new global::System.Data.DataColumn("ConservancyNetAmount", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConservancyNetAmount);
                this.columnProjectTotal = new global::System.Data.DataColumn("ProjectTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectTotal);
                this.columnEncumberedTotal = new global::System.Data.DataColumn("EncumberedTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEncumberedTotal);
                this.columnEncumberedUnspentTotal = new global::System.Data.DataColumn("EncumberedUnspentTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEncumberedUnspentTotal);
                this.columnUnencumberedTotal = new global::System.Data.DataColumn("UnencumberedTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnencumberedTotal);
                this.columnProjectCities = new global::System.Data.DataColumn("ProjectCities", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectCities);
                this.columnLinks = new global::System.Data.DataColumn("Links", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLinks);
                this.columnImages = new global::System.Data.DataColumn("Images", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnImages);
                this.columnRelatedProject = new global::System.Data.DataColumn("RelatedProject", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRelatedProject);
                this.columnOrgGrantee = new global::System.Data.DataColumn("OrgGrantee", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrgGrantee);
                this.columnMatchingFundOrg = new global::System.Data.DataColumn("MatchingFundOrg", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatchingFundOrg);
                this.columnProjectGrantees = new global::System.Data.DataColumn("ProjectGrantees", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectGrantees);
                this.columnProjectFundingSource = new global::System.Data.DataColumn("ProjectFundingSource", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectFundingSource);
                this.columnProjectAttorney = new global::System.Data.DataColumn("ProjectAttorney", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectAttorney);
                this.columnReimbTotal = new global::System.Data.DataColumn("ReimbTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReimbTotal);
                this.columnRepaidToDateTotal = new global::System.Data.DataColumn("RepaidToDateTotal", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRepaidToDateTotal);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnProjectId,
                                this.columnStatusId,
                                this.columnProjectManagerId}, false));
                this.columnProjectId.AllowDBNull = false;
                this.columnFileNumber.AllowDBNull = false;
                this.columnFileNumber.MaxLength = 50;
                this.columnProjectName.AllowDBNull = false;
                this.columnProjectName.MaxLength = 100;
                this.columnStatus.MaxLength = 50;
                this.columnSummary.AllowDBNull = false;
                this.columnSummary.MaxLength = 300;
                this.columnDescription.AllowDBNull = false;
                this.columnDescription.MaxLength = 1073741823;
                this.columnLocationDescription.MaxLength = 100;
                this.columnAcreage.AllowDBNull = false;
                this.columnSquareMiles.AllowDBNull = false;
                this.columnNonCctTrailMiles.AllowDBNull = false;
                this.columnCCTmiles.AllowDBNull = false;
                this.columnTrailLinearFeet.AllowDBNull = false;
                this.columnStreamMiles.AllowDBNull = false;
                this.columnStreamLinearFeet.AllowDBNull = false;
                this.columnProjectNotes.AllowDBNull = false;
                this.columnProjectNotes.MaxLength = 4000;
                this.columnLastModified.AllowDBNull = false;
                this.columnCreationDate.AllowDBNull = false;
                this.columnStatusDate.AllowDBNull = false;
                this.columnLocked.AllowDBNull = false;
                this.columnAPNNumber.AllowDBNull = false;
                this.columnAPNNumber.MaxLength = 100;
                this.columnProjectManagerCurrent.MaxLength = 50;
                this.columnProjectManagers.ReadOnly = true;
                this.columnProjectManagers.MaxLength = 200;
                this.columnProjectContractManagers.ReadOnly = true;
                this.columnProjectContractManagers.MaxLength = 200;
                this.columnProjectCounties.ReadOnly = true;
                this.columnProjectCounties.MaxLength = 200;
                this.columnProjectRegions.ReadOnly = true;
                this.columnProjectRegions.MaxLength = 200;
                this.columnProjectTypes.ReadOnly = true;
                this.columnProjectTypes.MaxLength = 200;
                this.columnProgramTypes.ReadOnly = true;
                this.columnProgramTypes.MaxLength = 2000;
                this.columnAssemblyDistricts.ReadOnly = true;
                this.columnAssemblyDistricts.MaxLength = 2000;
                this.columnSenateDistricts.ReadOnly = true;
                this.columnSenateDistricts.MaxLength = 2000;
                this.columnCongressionalDistricts.ReadOnly = true;
                this.columnCongressionalDistricts.MaxLength = 2000;
                this.columnContractNumbers.ReadOnly = true;
                this.columnContractNumbers.MaxLength = 200;
                this.columnAuthorizationDates.ReadOnly = true;
                this.columnAuthorizationDates.MaxLength = 200;
                this.columnAuthorizationTypes.ReadOnly = true;
                this.columnAuthorizationTypes.MaxLength = 2000;
                this.columnFundingSources.ReadOnly = true;
                this.columnFundingSources.MaxLength = 8000;
                this.columnFiscalYears.ReadOnly = true;
                this.columnFiscalYears.MaxLength = 2000;
                this.columnFundingItems.ReadOnly = true;
                this.columnFundingItems.MaxLength = 2000;
                this.columnGrantees.ReadOnly = true;
                this.columnGrantees.MaxLength = 8000;
                this.columnStrategicObjectiveNumbers.ReadOnly = true;
                this.columnStrategicObjectiveNumbers.MaxLength = 2000;
                this.columnStrategicObjectiveMeasurements.ReadOnly = true;
                this.columnStrategicObjectiveMeasurements.MaxLength = 2000;
                this.columnAuthorizedTotal.ReadOnly = true;
                this.columnReservedTotal.ReadOnly = true;
                this.columnMatchingTotal.ReadOnly = true;
                this.columnGrantTotal.ReadOnly = true;
                this.columnConservancyNetAmount.ReadOnly = true;
                this.columnProjectTotal.ReadOnly = true;
                this.columnEncumberedTotal.ReadOnly = true;
                this.columnEncumberedUnspentTotal.ReadOnly = true;
                this.columnUnencumberedTotal.ReadOnly = true;
                this.columnProjectCities.ReadOnly = true;
                this.columnProjectCities.MaxLength = 200;
                this.columnLinks.ReadOnly = true;
                this.columnLinks.MaxLength = 200;
                this.columnImages.ReadOnly = true;
                this.columnImages.MaxLength = 2000;
                this.columnRelatedProject.ReadOnly = true;
                this.columnRelatedProject.MaxLength = 200;
                this.columnOrgGrantee.ReadOnly = true;
                this.columnOrgGrantee.MaxLength = 8000;
                this.columnMatchingFundOrg.ReadOnly = true;
                this.columnMatchingFundOrg.MaxLength = 8000;
                this.columnProjectGrantees.ReadOnly = true;
                this.columnProjectGrantees.MaxLength = 8000;
                this.columnProjectFundingSource.ReadOnly = true;
                this.columnProjectFundingSource.MaxLength = 8000;
                this.columnProjectAttorney.ReadOnly = true;
                this.columnProjectAttorney.MaxLength = 2000;
                this.columnReimbTotal.ReadOnly = true;
                this.columnRepaidToDateTotal.ReadOnly = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public vwProjectRow NewvwProjectRow() {
                return ((vwProjectRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new vwProjectRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(vwProjectRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.vwProjectRowChanged != null)) {
                    this.vwProjectRowChanged(this, new vwProjectRowChangeEvent(((vwProjectRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.vwProjectRowChanging != null)) {
                    this.vwProjectRowChanging(this, new vwProjectRowChangeEvent(((vwProjectRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.vwProjectRowDeleted != null)) {
                    this.vwProjectRowDeleted(this, new vwProjectRowChangeEvent(((vwProjectRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.vwProjectRowDeleting != null)) {
                    this.vwProjectRowDeleting(this, new vwProjectRowChangeEvent(((vwProjectRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovevwProjectRow(vwProjectRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                CCPMTESTDataSet2 ds = new CCPMTESTDataSet2();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "vwProjectDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class vwProjectRow : global::System.Data.DataRow {
            
            private vwProjectDataTable tablevwProject;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal vwProjectRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablevwProject = ((vwProjectDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ProjectId {
                get {
                    return ((int)(this[this.tablevwProject.ProjectIdColumn]));
                }
                set {
                    this[this.tablevwProject.ProjectIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileNumber {
                get {
                    return ((string)(this[this.tablevwProject.FileNumberColumn]));
                }
                set {
                    this[this.tablevwProject.FileNumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectName {
                get {
                    return ((string)(this[this.tablevwProject.ProjectNameColumn]));
                }
                set {
                    this[this.tablevwProject.ProjectNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int StatusId {
                get {
                    try {
                        return ((int)(this[this.tablevwProject.StatusIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StatusId\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.StatusIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Status {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.StatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Status\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.StatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Summary {
                get {
                    return ((string)(this[this.tablevwProject.SummaryColumn]));
                }
                set {
                    this[this.tablevwProject.SummaryColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Description {
                get {
                    return ((string)(this[this.tablevwProject.DescriptionColumn]));
                }
                set {
                    this[this.tablevwProject.DescriptionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Latitude {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.LatitudeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Latitude\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.LatitudeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Longitude {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.LongitudeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Longitude\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.LongitudeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LocationDescription {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.LocationDescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LocationDescription\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.LocationDescriptionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal Acreage {
                get {
                    return ((decimal)(this[this.tablevwProject.AcreageColumn]));
                }
                set {
                    this[this.tablevwProject.AcreageColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal SquareMiles {
                get {
                    return ((decimal)(this[this.tablevwProject.SquareMilesColumn]));
                }
                set {
                    this[this.tablevwProject.SquareMilesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal NonCctTrailMiles {
                get {
                    return ((decimal)(this[this.tablevwProject.NonCctTrailMilesColumn]));
                }
                set {
                    this[this.tablevwProject.NonCctTrailMilesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal CCTmiles {
                get {
                    return ((decimal)(this[this.tablevwProject.CCTmilesColumn]));
                }
                set {
                    this[this.tablevwProject.CCTmilesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal TrailLinearFeet {
                get {
                    return ((decimal)(this[this.tablevwProject.TrailLinearFeetColumn]));
                }
                set {
                    this[this.tablevwProject.TrailLinearFeetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal StreamMiles {
                get {
                    return ((decimal)(this[this.tablevwProject.StreamMilesColumn]));
                }
                set {
                    this[this.tablevwProject.StreamMilesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal StreamLinearFeet {
                get {
                    return ((decimal)(this[this.tablevwProject.StreamLinearFeetColumn]));
                }
                set {
                    this[this.tablevwProject.StreamLinearFeetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectNotes {
                get {
                    return ((string)(this[this.tablevwProject.ProjectNotesColumn]));
                }
                set {
                    this[this.tablevwProject.ProjectNotesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime LastModified {
                get {
                    return ((global::System.DateTime)(this[this.tablevwProject.LastModifiedColumn]));
                }
                set {
                    this[this.tablevwProject.LastModifiedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime CreationDate {
                get {
                    return ((global::System.DateTime)(this[this.tablevwProject.CreationDateColumn]));
                }
                set {
                    this[this.tablevwProject.CreationDateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime StatusDate {
                get {
                    return ((global::System.DateTime)(this[this.tablevwProject.StatusDateColumn]));
                }
                set {
                    this[this.tablevwProject.StatusDateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Locked {
                get {
                    return ((bool)(this[this.tablevwProject.LockedColumn]));
                }
                set {
                    this[this.tablevwProject.LockedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string APNNumber {
                get {
                    return ((string)(this[this.tablevwProject.APNNumberColumn]));
                }
                set {
                    this[this.tablevwProject.APNNumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ProjectManagerId {
                get {
                    try {
                        return ((int)(this[this.tablevwProject.ProjectManagerIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectManagerId\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectManagerIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectManagerCurrent {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectManagerCurrentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectManagerCurrent\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectManagerCurrentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectManagers {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectManagersColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectManagers\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectManagersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectContractManagers {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectContractManagersColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectContractManagers\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectContractManagersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectCounties {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectCountiesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectCounties\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectCountiesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectRegions {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectRegionsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectRegions\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectRegionsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectTypes {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectTypesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectTypes\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectTypesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProgramTypes {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProgramTypesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProgramTypes\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProgramTypesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AssemblyDistricts {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.AssemblyDistrictsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AssemblyDistricts\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.AssemblyDistrictsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SenateDistricts {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.SenateDistrictsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SenateDistricts\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.SenateDistrictsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CongressionalDistricts {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.CongressionalDistrictsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CongressionalDistricts\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.CongressionalDistrictsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ContractNumbers {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ContractNumbersColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ContractNumbers\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ContractNumbersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AuthorizationDates {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.AuthorizationDatesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AuthorizationDates\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.AuthorizationDatesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AuthorizationTypes {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.AuthorizationTypesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AuthorizationTypes\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.AuthorizationTypesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FundingSources {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.FundingSourcesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FundingSources\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.FundingSourcesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FiscalYears {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.FiscalYearsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FiscalYears\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.FiscalYearsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FundingItems {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.FundingItemsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FundingItems\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.FundingItemsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Grantees {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.GranteesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Grantees\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.GranteesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StrategicObjectiveNumbers {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.StrategicObjectiveNumbersColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StrategicObjectiveNumbers\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.StrategicObjectiveNumbersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StrategicObjectiveMeasurements {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.StrategicObjectiveMeasurementsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StrategicObjectiveMeasurements\' in table \'vwProject\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tablevwProject.StrategicObjectiveMeasurementsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal AuthorizedTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.AuthorizedTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AuthorizedTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.AuthorizedTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ReservedTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.ReservedTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ReservedTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ReservedTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal MatchingTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.MatchingTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MatchingTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.MatchingTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal GrantTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.GrantTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GrantTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.GrantTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ConservancyNetAmount {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.ConservancyNetAmountColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ConservancyNetAmount\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ConservancyNetAmountColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ProjectTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.ProjectTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal EncumberedTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.EncumberedTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EncumberedTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.EncumberedTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal EncumberedUnspentTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.EncumberedUnspentTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EncumberedUnspentTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.EncumberedUnspentTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal UnencumberedTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.UnencumberedTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UnencumberedTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.UnencumberedTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectCities {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectCitiesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectCities\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectCitiesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Links {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.LinksColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Links\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.LinksColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Images {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ImagesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Images\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ImagesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RelatedProject {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.RelatedProjectColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RelatedProject\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.RelatedProjectColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string OrgGrantee {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.OrgGranteeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OrgGrantee\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.OrgGranteeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MatchingFundOrg {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.MatchingFundOrgColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MatchingFundOrg\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.MatchingFundOrgColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectGrantees {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectGranteesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectGrantees\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectGranteesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectFundingSource {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectFundingSourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectFundingSource\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectFundingSourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectAttorney {
                get {
                    try {
                        return ((string)(this[this.tablevwProject.ProjectAttorneyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectAttorney\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ProjectAttorneyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal ReimbTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.ReimbTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ReimbTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.ReimbTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal RepaidToDateTotal {
                get {
                    try {
                        return ((decimal)(this[this.tablevwProject.RepaidToDateTotalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RepaidToDateTotal\' in table \'vwProject\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablevwProject.RepaidToDateTotalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStatusIdNull() {
                return this.IsNull(this.tablevwProject.StatusIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStatusIdNull() {
                this[this.tablevwProject.StatusIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStatusNull() {
                return this.IsNull(this.tablevwProject.StatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStatusNull() {
                this[this.tablevwProject.StatusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLatitudeNull() {
                return this.IsNull(this.tablevwProject.LatitudeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLatitudeNull() {
                this[this.tablevwProject.LatitudeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLongitudeNull() {
                return this.IsNull(this.tablevwProject.LongitudeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLongitudeNull() {
                this[this.tablevwProject.LongitudeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLocationDescriptionNull() {
                return this.IsNull(this.tablevwProject.LocationDescriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLocationDescriptionNull() {
                this[this.tablevwProject.LocationDescriptionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectManagerIdNull() {
                return this.IsNull(this.tablevwProject.ProjectManagerIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectManagerIdNull() {
                this[this.tablevwProject.ProjectManagerIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectManagerCurrentNull() {
                return this.IsNull(this.tablevwProject.ProjectManagerCurrentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectManagerCurrentNull() {
                this[this.tablevwProject.ProjectManagerCurrentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectManagersNull() {
                return this.IsNull(this.tablevwProject.ProjectManagersColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectManagersNull() {
                this[this.tablevwProject.ProjectManagersColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectContractManagersNull() {
                return this.IsNull(this.tablevwProject.ProjectContractManagersColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectContractManagersNull() {
                this[this.tablevwProject.ProjectContractManagersColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectCountiesNull() {
                return this.IsNull(this.tablevwProject.ProjectCountiesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectCountiesNull() {
                this[this.tablevwProject.ProjectCountiesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectRegionsNull() {
                return this.IsNull(this.tablevwProject.ProjectRegionsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectRegionsNull() {
                this[this.tablevwProject.ProjectRegionsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectTypesNull() {
                return this.IsNull(this.tablevwProject.ProjectTypesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectTypesNull() {
                this[this.tablevwProject.ProjectTypesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProgramTypesNull() {
                return this.IsNull(this.tablevwProject.ProgramTypesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProgramTypesNull() {
                this[this.tablevwProject.ProgramTypesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAssemblyDistrictsNull() {
                return this.IsNull(this.tablevwProject.AssemblyDistrictsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAssemblyDistrictsNull() {
                this[this.tablevwProject.AssemblyDistrictsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSenateDistrictsNull() {
                return this.IsNull(this.tablevwProject.SenateDistrictsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSenateDistrictsNull() {
                this[this.tablevwProject.SenateDistrictsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCongressionalDistrictsNull() {
                return this.IsNull(this.tablevwProject.CongressionalDistrictsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCongressionalDistrictsNull() {
                this[this.tablevwProject.CongressionalDistrictsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsContractNumbersNull() {
                return this.IsNull(this.tablevwProject.ContractNumbersColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetContractNumbersNull() {
                this[this.tablevwProject.ContractNumbersColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuthorizationDatesNull() {
                return this.IsNull(this.tablevwProject.AuthorizationDatesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuthorizationDatesNull() {
                this[this.tablevwProject.AuthorizationDatesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuthorizationTypesNull() {
                return this.IsNull(this.tablevwProject.AuthorizationTypesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuthorizationTypesNull() {
                this[this.tablevwProject.AuthorizationTypesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFundingSourcesNull() {
                return this.IsNull(this.tablevwProject.FundingSourcesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFundingSourcesNull() {
                this[this.tablevwProject.FundingSourcesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFiscalYearsNull() {
                return this.IsNull(this.tablevwProject.FiscalYearsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFiscalYearsNull() {
                this[this.tablevwProject.FiscalYearsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFundingItemsNull() {
                return this.IsNull(this.tablevwProject.FundingItemsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFundingItemsNull() {
                this[this.tablevwProject.FundingItemsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGranteesNull() {
                return this.IsNull(this.tablevwProject.GranteesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGranteesNull() {
                this[this.tablevwProject.GranteesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrategicObjectiveNumbersNull() {
                return this.IsNull(this.tablevwProject.StrategicObjectiveNumbersColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrategicObjectiveNumbersNull() {
                this[this.tablevwProject.StrategicObjectiveNumbersColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrategicObjectiveMeasurementsNull() {
                return this.IsNull(this.tablevwProject.StrategicObjectiveMeasurementsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrategicObjectiveMeasurementsNull() {
                this[this.tablevwProject.StrategicObjectiveMeasurementsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuthorizedTotalNull() {
                return this.IsNull(this.tablevwProject.AuthorizedTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuthorizedTotalNull() {
                this[this.tablevwProject.AuthorizedTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsReservedTotalNull() {
                return this.IsNull(this.tablevwProject.ReservedTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetReservedTotalNull() {
                this[this.tablevwProject.ReservedTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMatchingTotalNull() {
                return this.IsNull(this.tablevwProject.MatchingTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMatchingTotalNull() {
                this[this.tablevwProject.MatchingTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGrantTotalNull() {
                return this.IsNull(this.tablevwProject.GrantTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGrantTotalNull() {
                this[this.tablevwProject.GrantTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConservancyNetAmountNull() {
                return this.IsNull(this.tablevwProject.ConservancyNetAmountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConservancyNetAmountNull() {
                this[this.tablevwProject.ConservancyNetAmountColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectTotalNull() {
                return this.IsNull(this.tablevwProject.ProjectTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectTotalNull() {
                this[this.tablevwProject.ProjectTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEncumberedTotalNull() {
                return this.IsNull(this.tablevwProject.EncumberedTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEncumberedTotalNull() {
                this[this.tablevwProject.EncumberedTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEncumberedUnspentTotalNull() {
                return this.IsNull(this.tablevwProject.EncumberedUnspentTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEncumberedUnspentTotalNull() {
                this[this.tablevwProject.EncumberedUnspentTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnencumberedTotalNull() {
                return this.IsNull(this.tablevwProject.UnencumberedTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnencumberedTotalNull() {
                this[this.tablevwProject.UnencumberedTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectCitiesNull() {
                return this.IsNull(this.tablevwProject.ProjectCitiesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectCitiesNull() {
                this[this.tablevwProject.ProjectCitiesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLinksNull() {
                return this.IsNull(this.tablevwProject.LinksColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLinksNull() {
                this[this.tablevwProject.LinksColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsImagesNull() {
                return this.IsNull(this.tablevwProject.ImagesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetImagesNull() {
                this[this.tablevwProject.ImagesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRelatedProjectNull() {
                return this.IsNull(this.tablevwProject.RelatedProjectColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRelatedProjectNull() {
                this[this.tablevwProject.RelatedProjectColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrgGranteeNull() {
                return this.IsNull(this.tablevwProject.OrgGranteeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrgGranteeNull() {
                this[this.tablevwProject.OrgGranteeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMatchingFundOrgNull() {
                return this.IsNull(this.tablevwProject.MatchingFundOrgColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMatchingFundOrgNull() {
                this[this.tablevwProject.MatchingFundOrgColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectGranteesNull() {
                return this.IsNull(this.tablevwProject.ProjectGranteesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectGranteesNull() {
                this[this.tablevwProject.ProjectGranteesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectFundingSourceNull() {
                return this.IsNull(this.tablevwProject.ProjectFundingSourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectFundingSourceNull() {
                this[this.tablevwProject.ProjectFundingSourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectAttorneyNull() {
                return this.IsNull(this.tablevwProject.ProjectAttorneyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectAttorneyNull() {
                this[this.tablevwProject.ProjectAttorneyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsReimbTotalNull() {
                return this.IsNull(this.tablevwProject.ReimbTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetReimbTotalNull() {
                this[this.tablevwProject.ReimbTotalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRepaidToDateTotalNull() {
                return this.IsNull(this.tablevwProject.RepaidToDateTotalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRepaidToDateTotalNull() {
                this[this.tablevwProject.RepaidToDateTotalColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class vwProjectRowChangeEvent : global::System.EventArgs {
            
            private vwProjectRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public vwProjectRowChangeEvent(vwProjectRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public vwProjectRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
