// Stand-in for MFiles.VAF: namespaces that the callers import without using a member of them.
namespace MFiles.VAF.Common { internal static class NamespaceMarker { } }
namespace MFiles.VAF.AdminConfigurations { internal static class NamespaceMarker { } }
namespace MFiles.VAF.Configuration.JsonAdaptor { internal static class NamespaceMarker { } }
namespace MFiles.VAF.Configuration.JsonEditor.Components.Arrays { internal static class NamespaceMarker { } }
namespace MFiles.VAF.Configuration.JsonEditor.ConfigurationElements { internal static class NamespaceMarker { } }
namespace MFiles.VAF.Configuration.JsonEditor.ManagedVaultAccess { internal static class NamespaceMarker { } }
namespace MFiles.VAF.Configuration.JsonMapping.Mapper { internal static class NamespaceMarker { } }
namespace MFiles.VAF.Configuration.Logic { internal static class NamespaceMarker { } }
