// Namespaces that files of this library import but take nothing from.
namespace CentralServerMonitor.Common { }
