/*
 * Declares a callback signature that receives a single boolean state.
 */
namespace GALMEZA.Patterns {
    public delegate void BoolHandler(bool state);
}
