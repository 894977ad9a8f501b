// Stand-ins for outside libraries that the scripts import but whose members nothing calls (none is
// served by the package registry here): empty namespaces.
namespace UnityEngine.EventSystems { }
namespace DG.Tweening { }
namespace JsonFx.Json { }
namespace Spine { }
namespace CatLib { }
namespace CatLib.Timer { }
namespace TNet { }
namespace WeChatWASM { }
namespace Bid { }
namespace ArrayExtension { }
