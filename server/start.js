// Ranking server: dynalite (DynamoDB) in memory on 127.0.0.1 with the table heroordead_ranking.
// Port: first argument, else env PORT, else 8000 (0 = any free port; the ready line tells which).
const dynalite = require('dynalite')
const schema = require('./ranking-table.json')

const port = Number(process.argv[2] || process.env.PORT || 8000)
const server = dynalite({ createTableMs: 0 })

// One DynamoDB call to this server (dynalite wants a signature header but does not check it).
async function call(url, op, body) {
  const res = await fetch(url, {
    method: 'POST',
    headers: {
      'Content-Type': 'application/x-amz-json-1.0',
      'X-Amz-Target': 'DynamoDB_20120810.' + op,
      'X-Amz-Date': new Date().toISOString().replace(/[-:]|\.\d+/g, ''),
      'Authorization': 'AWS4-HMAC-SHA256 Credential=local/20000101/us-east-1/dynamodb/aws4_request, SignedHeaders=host;x-amz-date, Signature=local',
    },
    body: JSON.stringify(body),
  })
  const data = await res.json()
  if (!res.ok) throw new Error(op + ': ' + JSON.stringify(data))
  return data
}

server.listen(port, '127.0.0.1', async () => {
  const url = 'http://127.0.0.1:' + server.address().port
  try {
    await call(url, 'CreateTable', schema)
    while ((await call(url, 'DescribeTable', { TableName: schema.TableName })).Table.TableStatus !== 'ACTIVE') {
      await new Promise(r => setTimeout(r, 10))
    }
  } catch (e) {
    console.error(e.message)
    process.exit(1)
  }
  console.log('ranking server ready on ' + url)
})
server.on('error', e => { console.error(e.message); process.exit(1) })
