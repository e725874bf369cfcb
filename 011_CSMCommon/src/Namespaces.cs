// Namespaces that files of this library import but take nothing from.
namespace CSM.Model { }
namespace Ralsavel.Collections { }
namespace Ralsavel.Core.Interface { }
namespace Ralsavel.HASP.Interface { }
namespace Ralsavel.Visuals.ModelView { }
