// Namespaces that a file names in a using but takes nothing from: RALTEZA.Utilities
// (Project/CodeTableAdmin.cs) and GIS_Risk_AdvApp.GIS (Contract/AmendmentsLog.cs).
namespace RALTEZA.Utilities
{
}

namespace GIS_Risk_AdvApp.GIS
{
}
