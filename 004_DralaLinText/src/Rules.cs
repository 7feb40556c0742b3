/*
 * Parse/Parser.cs imports this namespace; no type of it is used, so it is declared empty.
 */
namespace DralaLin.Rules
{
}
