// Stand-in for the SDK namespaces that AppManager and TeamData import but take no type from (Frankenstein events, Slot, AForge UI manager, AUi).
namespace Frankenstein.Core
{
}

namespace Frankenstein.Event
{
}

namespace Frankenstein.Event.Arguments
{
}

namespace Slot
{
}

namespace Zenmetor.Plugins.AForge.AUIManager
{
}

namespace Zenmetor.Plugins.AUi
{
}
