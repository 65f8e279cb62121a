// Stand-in for namespaces of the maker's libraries that part 004 names in using lines only
// (GalvoZa.BEH.MDAO.FUNCTIONS, GalvoZa.BEH.SPELL, GalvoZa.CSS, GalvoZa.Dialogs, GalvoZa.Logging):
// one placeholder type each, nothing more.
namespace GalvoZa.BEH.MDAO.FUNCTIONS { public static class MdaoFunctionsNamespace { } }
namespace GalvoZa.BEH.SPELL { public static class SpellNamespace { } }
namespace GalvoZa.CSS { public static class CssNamespace { } }
namespace GalvoZa.Dialogs { public static class DialogsNamespace { } }
namespace GalvoZa.Logging { public static class LoggingNamespace { } }
