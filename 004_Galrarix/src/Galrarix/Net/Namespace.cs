namespace Galrarix.Net
{
}
