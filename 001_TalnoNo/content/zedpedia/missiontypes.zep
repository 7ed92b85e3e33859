// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Outbreak levels
Mission types
6
zedpedia
0
0
}
{
Higher outbreak levels are harder and score more victory points.
}
