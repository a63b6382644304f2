namespace PridaLix
{
}
