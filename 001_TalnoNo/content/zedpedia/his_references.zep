// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
References
Further reading
5
zedpedia
0
0
}
{
References: a placeholder page.
}
