namespace FeliCaProxyService.Utils
{
}
