/*
 * Names two module kinds with explicit values one and two.
 */
namespace Daltara.Common
{
    public enum ModuleType
    {
        BaseProcess = 1,
        CRM = 2
    }
}
