/*
 * Holds no state of its own beyond what BaseMode provides.
 */
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Synthesis
{
    class SynthesisMode:BaseMode<SynthesisMode>
    {
    }
}
