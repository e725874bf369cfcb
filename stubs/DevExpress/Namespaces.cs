// Stand-in for the DevExpress WinForms suite: namespaces that the project's files import.
namespace DevExpress { }
