// Namespaces the game's files import with `using` while nothing visible comes from them.
namespace Research { }
namespace Commons { }
namespace GameScene { }
namespace SceneTransitionContextAPI { }
namespace Maniac.Gameplay { }
namespace Maniac.Tools { }
namespace Vellarix.Base.DataModel.DataModelHint { }
namespace Vellarix.Localization.LocalizationLanguage { }
