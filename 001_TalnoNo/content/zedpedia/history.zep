// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
History
Nuevos Aires
4
zedpedia
0
0
}
{
History: a placeholder page.
}
