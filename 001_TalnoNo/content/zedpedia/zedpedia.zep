// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Zedpedia
How to use this book
-1
zedpedia
0
0
}
{
Zedpedia: the collected help pages. New pages are added as the campaign goes on.
}
