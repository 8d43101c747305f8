-- The views the report table adapters read (CCPMTESTProjectReport1TableAdapters).

-- One row a project with the columns of CCPMTESTDataSet2.vwProject: the project's own columns, its
-- links as ", "-joined lists and its money as totals (0 when there is none).
CREATE VIEW vwProject AS
SELECT p.ProjectId, p.FileNumber, p.ProjectName, p.StatusId, s.Status, p.Summary, p.Description, p.Latitude, p.Longitude,
	p.LocationDescription, p.Acreage, p.SquareMiles, p.TrailMiles AS NonCctTrailMiles, p.CCTmiles, p.TrailLinearFeet,
	p.StreamMiles, p.StreamLinearFeet, p.ProjectNotes, p.LastModified, p.CreationDate, p.StatusDate, p.Locked, p.APNNumber,
	p.CurrentPM AS ProjectManagerId, pm.[Name] AS ProjectManagerCurrent,
	(SELECT STRING_AGG(x.[Name], ', ') FROM Project_ProjectManager l INNER JOIN ProjectStaff x ON x.ProjectManagerId = l.ProjectManagerId WHERE l.ProjectId = p.ProjectId) AS ProjectManagers,
	(SELECT STRING_AGG(x.[Name], ', ') FROM ContractDetails c INNER JOIN ProjectStaff x ON x.ProjectManagerId = c.ProjectManagerId WHERE c.ProjectId = p.ProjectId) AS ProjectContractManagers,
	(SELECT STRING_AGG(x.CountyName, ', ') FROM Project_ProjectCounty l INNER JOIN ProjectCounty x ON x.CountyId = l.CountyId WHERE l.ProjectId = p.ProjectId) AS ProjectCounties,
	(SELECT STRING_AGG(x.Region, ', ') FROM Project_ProjectRegion l INNER JOIN ProjectRegion x ON x.RegionId = l.RegionId WHERE l.ProjectId = p.ProjectId) AS ProjectRegions,
	(SELECT STRING_AGG(x.ProjectType, ', ') FROM Project_ProjectType l INNER JOIN ProjectType x ON x.ProjectTypeId = l.ProjectTypeId WHERE l.ProjectId = p.ProjectId) AS ProjectTypes,
	(SELECT STRING_AGG(x.ProgramType, ', ') FROM Project_ProjectProgramType l INNER JOIN ProjectProgramType x ON x.ProgramTypeId = l.ProgramTypeId WHERE l.ProjectId = p.ProjectId) AS ProgramTypes,
	(SELECT STRING_AGG(CAST(x.AssemblyDistrictNumber AS nvarchar(10)), ', ') FROM Project_AssemblyDistrict l INNER JOIN ProjectAssemblyDistrict x ON x.AssemblyDistrictId = l.AssemblyDistrictId WHERE l.ProjectID = p.ProjectId) AS AssemblyDistricts,
	(SELECT STRING_AGG(CAST(x.StateSenateDistrictNumber AS nvarchar(10)), ', ') FROM Project_SenateDistrict l INNER JOIN ProjectStateSenateDistrict x ON x.StateSenateDistrictId = l.SenateDistrictId WHERE l.ProjectID = p.ProjectId) AS SenateDistricts,
	(SELECT STRING_AGG(CAST(x.CongressionalDistrictNumber AS nvarchar(10)), ', ') FROM Project_CongressionalDistrict l INNER JOIN ProjectCongressionalDistrict x ON x.CongressionalDistrictId = l.CongressionalDistrictId WHERE l.ProjectID = p.ProjectId) AS CongressionalDistricts,
	(SELECT STRING_AGG(c.ContractNumber, ', ') FROM ContractDetails c WHERE c.ProjectId = p.ProjectId) AS ContractNumbers,
	(SELECT STRING_AGG(CAST(a.AuthorizationDate AS nvarchar(30)), ', ') FROM [Authorization] a WHERE a.ProjectId = p.ProjectId) AS AuthorizationDates,
	(SELECT STRING_AGG(t.AuthorizationType, ', ') FROM [Authorization] a INNER JOIN AuthorizationType t ON t.AuthorizationTypeId = a.AuthorizationTypeId WHERE a.ProjectId = p.ProjectId) AS AuthorizationTypes,
	(SELECT STRING_AGG(f.Source, ', ') FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId INNER JOIN FundingSource f ON f.FundID = r.FundId WHERE a.ProjectId = p.ProjectId) AS FundingSources,
	(SELECT STRING_AGG(y.Years, ', ') FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId INNER JOIN FundingSource f ON f.FundID = r.FundId INNER JOIN FiscalYear y ON y.FiscalYearId = f.FiscalYearID WHERE a.ProjectId = p.ProjectId) AS FiscalYears,
	(SELECT STRING_AGG(f.FundNumber, ', ') FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId INNER JOIN FundingSource f ON f.FundID = r.FundId WHERE a.ProjectId = p.ProjectId) AS FundingItems,
	(SELECT STRING_AGG(o.Organization, ', ') FROM ContractDetails c INNER JOIN Organization o ON o.OrgID = c.OrgId WHERE c.ProjectId = p.ProjectId) AS Grantees,
	(SELECT STRING_AGG(x.ObjectiveNumber, ', ') FROM Project_ProjectObjective l INNER JOIN ProjectObjective x ON x.ObjectiveID = l.ObjectiveID WHERE l.ProjectID = p.ProjectId) AS StrategicObjectiveNumbers,
	(SELECT STRING_AGG(CAST(l.NumberOfUnits AS nvarchar(20)) + ' ' + x.UnitOfMeasurement, ', ') FROM Project_ProjectObjective l INNER JOIN ProjectObjective x ON x.ObjectiveID = l.ObjectiveID WHERE l.ProjectID = p.ProjectId) AS StrategicObjectiveMeasurements,
	ISNULL((SELECT SUM(a.Amount) FROM [Authorization] a WHERE a.ProjectId = p.ProjectId), 0) AS AuthorizedTotal,
	ISNULL((SELECT SUM(r.Amount) FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId WHERE a.ProjectId = p.ProjectId), 0) AS ReservedTotal,
	ISNULL((SELECT SUM(m.Amount) FROM MatchingFund m WHERE m.ProjectId = p.ProjectId), 0) AS MatchingTotal,
	ISNULL((SELECT SUM(r.GrantAmount) FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId WHERE a.ProjectId = p.ProjectId), 0) AS GrantTotal,
	ISNULL((SELECT SUM(a.Amount) FROM [Authorization] a WHERE a.ProjectId = p.ProjectId), 0) AS ConservancyNetAmount,
	ISNULL((SELECT SUM(a.Amount) FROM [Authorization] a WHERE a.ProjectId = p.ProjectId), 0) + ISNULL((SELECT SUM(m.Amount) FROM MatchingFund m WHERE m.ProjectId = p.ProjectId), 0) AS ProjectTotal,
	ISNULL((SELECT SUM(cf.ContractedAmount) FROM ContractFund cf INNER JOIN ContractDetails c ON c.ContractId = cf.ContractId WHERE c.ProjectId = p.ProjectId), 0) AS EncumberedTotal,
	ISNULL((SELECT SUM(cf.ContractedAmount) FROM ContractFund cf INNER JOIN ContractDetails c ON c.ContractId = cf.ContractId WHERE c.ProjectId = p.ProjectId), 0)
		- ISNULL((SELECT SUM(i.Amount) FROM InvoiceDetail i INNER JOIN ContractDetails c ON c.ContractId = i.ContractId WHERE c.ProjectId = p.ProjectId), 0) AS EncumberedUnspentTotal,
	ISNULL((SELECT SUM(r.Amount) FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId WHERE a.ProjectId = p.ProjectId), 0)
		- ISNULL((SELECT SUM(cf.ContractedAmount) FROM ContractFund cf INNER JOIN ContractDetails c ON c.ContractId = cf.ContractId WHERE c.ProjectId = p.ProjectId), 0) AS UnencumberedTotal,
	(SELECT STRING_AGG(x.CityName, ', ') FROM Project_ProjectCity l INNER JOIN ProjectCity x ON x.CityId = l.CityId WHERE l.ProjectId = p.ProjectId) AS ProjectCities,
	(SELECT STRING_AGG(k.FilePath, ', ') FROM ProjectLink k WHERE k.ProjectId = p.ProjectId) AS Links,
	(SELECT STRING_AGG(i.[Name], ', ') FROM ProjectImage i WHERE i.ProjectId = p.ProjectId) AS Images,
	(SELECT STRING_AGG(x.FileNumber, ', ') FROM RelatedProject l INNER JOIN Project x ON x.ProjectId = l.RelatedProjectId WHERE l.ProjectId = p.ProjectId) AS RelatedProject,
	(SELECT STRING_AGG(o.Organization, ', ') FROM Org_ProjectRole l INNER JOIN Organization o ON o.OrgID = l.OrgId WHERE l.ProjectId = p.ProjectId) AS OrgGrantee,
	(SELECT STRING_AGG(o.Organization, ', ') FROM MatchingFund m INNER JOIN Organization o ON o.OrgID = m.OrgId WHERE m.ProjectId = p.ProjectId) AS MatchingFundOrg,
	(SELECT STRING_AGG(o.Organization, ', ') FROM Org_ProjectRole l INNER JOIN Organization o ON o.OrgID = l.OrgId INNER JOIN ProjectRole r ON r.ProjectRoleId = l.ProjectRoleId WHERE l.ProjectId = p.ProjectId AND r.ProjectRole = 'Grantee') AS ProjectGrantees,
	(SELECT STRING_AGG(f.SourceNickname, ', ') FROM ReservEncumb r INNER JOIN [Authorization] a ON a.AuthorizationId = r.AuthorizationId INNER JOIN FundingSource f ON f.FundID = r.FundId WHERE a.ProjectId = p.ProjectId) AS ProjectFundingSource,
	(SELECT STRING_AGG(x.[Name], ', ') FROM Project_ProjectAttorney l INNER JOIN ProjectAttorney x ON x.AttorneyId = l.AttorneyId WHERE l.ProjectId = p.ProjectId) AS ProjectAttorney,
	ISNULL((SELECT SUM(d.Amount) FROM InvoiceDetail d INNER JOIN ContractDetails c ON c.ContractId = d.ContractId WHERE c.ProjectId = p.ProjectId), 0) AS ReimbTotal,
	ISNULL((SELECT SUM(y.Amount) FROM Repayment y INNER JOIN ContractDetails c ON c.ContractId = y.ContractId WHERE c.ProjectId = p.ProjectId), 0) AS RepaidToDateTotal
FROM Project p
LEFT JOIN ProjectStatus s ON s.StatusId = p.StatusId
LEFT JOIN ProjectStaff pm ON pm.ProjectManagerId = p.CurrentPM
GO

-- A project's authorizations; AuthorizedBy is the authorization's type.
CREATE VIEW vwProjectAuthorizations AS
SELECT a.ProjectId, a.AuthorizationId, t.AuthorizationType AS AuthorizedBy, a.AuthorizationDate, a.Amount, a.Notes
FROM [Authorization] a
LEFT JOIN AuthorizationType t ON t.AuthorizationTypeId = a.AuthorizationTypeId
GO
