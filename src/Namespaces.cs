/*
 * Namespaces that the level scripts import and that hold nothing yet.
 */
namespace DialogueToText
{
}

namespace Utils
{
}
