// Namespaces that the scripts' using directives name; no type of theirs is used.
namespace DragonTamerII_GameDefine { }
namespace LoadFileName { }
namespace Octane { }
namespace Mem.Ex { }
