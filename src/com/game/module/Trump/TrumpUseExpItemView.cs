/*
 * Declares an empty class that holds no fields or methods.
 */
using com.game.module.test;

namespace Com.Game.Module.Trump {
    class TrumpUseExpItemView {
    }
}
