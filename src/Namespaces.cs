// Namespaces that scripts import (GameEvents/BoolValue.cs, GameBoat.cs, PlayerController.cs,
// PlayerStats.cs, EquipSystem.cs) and that hold no types of their own.
namespace GameLogic { }
namespace UI { }
namespace PG { }
namespace PG.Common { }
namespace PG.PrefsCore { }
namespace Tools.Extensions { }
