// Stand-in for the namespaces of the vendor's older class suites (vc603, vcDAO, vcCommon, vcSuite,
// vcActiveForms) that part 004 names in using lines only: one placeholder type each, nothing more.
namespace vc603.Common { public static class Vc603CommonNamespace { } }
namespace vc603.ActiveForms { public static class Vc603ActiveFormsNamespace { } }
namespace vcDAO { public static class VcDaoNamespace { } }
namespace vcCommon { public static class VcCommonNamespace { } }
namespace vcSuite { public static class VcSuiteNamespace { } }
namespace vcActiveForms { public static class VcActiveFormsNamespace { } }
