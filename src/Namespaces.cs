// Namespaces that files of the game name in a `using` directive and take nothing from.
namespace Syroza { }
namespace TrainSimulator.UI { }
namespace InfoBox { }
namespace ext { }
namespace Leaderboards { }
