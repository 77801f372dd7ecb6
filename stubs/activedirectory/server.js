// Stand-in for Active Directory: a small LDAP server (ldapjs) that answers the program's
// System.DirectoryServices calls as a domain controller of example.com does. It keeps the
// seed directory (directory.ldif) in memory; adds and changes last until it stops.
// Usage: node server.js [port] [host]   (defaults 389, 127.0.0.1)
const fs = require('fs')
const path = require('path')
const ldap = require('ldapjs')
const { DN } = ldap

const entries = new Map() // normalised DN -> { dn, attrs: Map(lower name -> { name, values }) }
let rootDSE
const names = new Map() // lower-case -> schema spelling of attribute and class names, from the seed

// DNs are stored and sent as written; DNs coming in compare case- and space-insensitively.
function key (dn) {
  const s = String(dn)
  if (s.trim() === '') return ''
  try { return DN.fromString(s).toString().toLowerCase() } catch (e) { return s.toLowerCase() }
}
function parentKey (dn) { return key(DN.fromString(String(dn)).parent().toString()) }
function get (e, name) { const a = e.attrs.get(name.toLowerCase()); return a ? a.values : [] }
function set (e, name, values) {
  name = names.get(name.toLowerCase()) || name
  if (values.length) e.attrs.set(name.toLowerCase(), { name, values })
  else e.attrs.delete(name.toLowerCase())
}

// The seed: LDIF records of "name: value" lines, "dn:" first, separated by blank lines.
function load (file) {
  for (const block of fs.readFileSync(file, 'utf8').split(/\n\s*\n/)) {
    const lines = block.split('\n').filter(l => l.trim() && !l.startsWith('#'))
    if (!lines.length) continue
    const e = { dn: lines[0].replace(/^dn:\s*/i, '').trim(), attrs: new Map() }
    for (const l of lines.slice(1)) {
      const i = l.indexOf(':')
      const name = l.slice(0, i).trim()
      names.set(name.toLowerCase(), name)
      if (/^objectClass$/i.test(name)) names.set(l.slice(i + 1).trim().toLowerCase(), l.slice(i + 1).trim())
      set(e, name, get(e, name).concat(l.slice(i + 1).trim()))
    }
    if (e.dn === '') rootDSE = e
    else entries.set(key(e.dn), e)
  }
}

const text = v => (typeof v === 'string' ? v : Buffer.isBuffer(v) ? v.toString('utf8') : String(v))

// AD's short objectCategory names, from the entry's structural class.
const categories = { user: ['person', 'user'], domaindns: ['domain', 'domaindns'] }
function values (e, name) {
  if (name.toLowerCase() !== 'objectcategory') return get(e, name)
  const cls = (get(e, 'structuralObjectClass')[0] || '').toLowerCase()
  return categories[cls] || [cls]
}

function matches (f, e) {
  const vals = () => values(e, f.attribute).map(v => v.toLowerCase())
  switch (f.type) {
    case 'AndFilter': return f.filters.every(x => matches(x, e))
    case 'OrFilter': return f.filters.some(x => matches(x, e))
    case 'NotFilter': return !matches(f.filter, e)
    case 'PresenceFilter': return vals().length > 0
    case 'EqualityFilter':
    case 'ApproximateFilter': return vals().includes(text(f.value).toLowerCase())
    case 'GreaterThanEqualsFilter': return vals().some(v => v >= text(f.value).toLowerCase())
    case 'LessThanEqualsFilter': return vals().some(v => v <= text(f.value).toLowerCase())
    case 'SubstringFilter': return vals().some(v => {
      const lc = s => text(s).toLowerCase()
      if (f.initial && !v.startsWith(lc(f.initial))) return false
      let at = f.initial ? f.initial.length : 0
      for (const any of f.any || []) {
        at = v.indexOf(lc(any), at)
        if (at < 0) return false
        at += any.length
      }
      return !f.final || (v.length - f.final.length >= at && v.endsWith(lc(f.final)))
    })
    default: return false
  }
}

function send (res, e, wanted) {
  const all = !wanted.length || wanted.includes('*')
  const attributes = {}
  for (const [lower, a] of e.attrs) {
    if (lower !== 'unicodepwd' && (all || wanted.includes(lower))) attributes[a.name] = a.values
  }
  res.send(res.createSearchEntry({ objectName: e.dn, attributes: ldap.Attribute.fromObject(attributes) }))
}

// Exchange's recipient update: a new mailbox user gets its address and legacyExchangeDN.
function stamp (e) {
  const alias = get(e, 'mailNickname')[0]
  const mdb = get(e, 'homeMDB')[0]
  if (!alias || !mdb || get(e, 'structuralObjectClass')[0].toLowerCase() !== 'user') return
  const domain = get(rootDSE, 'defaultNamingContext')[0].split(',').map(r => r.split('=')[1]).join('.')
  if (!get(e, 'mail').length) set(e, 'mail', [alias + '@' + domain])
  const m = /CN=([^,]+),CN=Administrative Groups,CN=([^,]+),/i.exec(mdb)
  if (!get(e, 'legacyExchangeDN').length && m) {
    set(e, 'legacyExchangeDN', ['/o=' + m[2] + '/ou=' + m[1] + '/cn=Recipients/cn=' + alias])
  }
}

// A bind names a user by DN, user@domain, DOMAIN\user or the bare sAMAccountName.
function userFor (name) {
  const n = name.trim().toLowerCase()
  for (const e of entries.values()) {
    const sam = (get(e, 'sAMAccountName')[0] || '').toLowerCase()
    const upn = (get(e, 'userPrincipalName')[0] || '').toLowerCase()
    if (key(e.dn) === key(name) || n === sam || n === upn || (sam && n.endsWith('\\' + sam))) return e
  }
  return null
}

const server = ldap.createServer({
  connectionRouter (conn) {
    server.newConnection(conn)
    // ldapjs wants a DN as bind name: resolve the other forms to the user's DN first.
    conn.parser.prependListener('message', req => {
      if (req.type !== 'BindRequest' || !req.name) return
      const user = userFor(req.name)
      const dn = user ? user.dn : 'CN=unknown'
      Object.defineProperty(req, 'name', { value: dn })
      Object.defineProperty(req, '_dn', { value: dn })
      req.boundUser = user
    })
  }
})

server.bind('', (req, res, next) => {
  const user = req.boundUser
  if (!user || !req.credentials || get(user, 'unicodePwd')[0] !== req.credentials) {
    console.log('bind refused:', req.name)
    return next(new ldap.InvalidCredentialsError())
  }
  console.log('bind:', user.dn)
  res.end()
})

server.search('', (req, res, next) => {
  const base = key(req.dn)
  const scope = req.scopeName
  const wanted = req.attributes.map(a => a.toLowerCase())
  console.log('search:', JSON.stringify(String(req.dn)), scope, req.filter.toString())
  if (base === '' && scope === 'base') {
    send(res, rootDSE, wanted)
    return res.end()
  }
  const b = base === '' ? key(get(rootDSE, 'defaultNamingContext')[0]) : base
  if (!entries.has(b)) return next(new ldap.NoSuchObjectError(String(req.dn)))
  for (const [k, e] of entries) {
    const inScope = scope === 'base' ? k === b
      : scope === 'single' ? k !== b && parentKey(e.dn) === b
        : k === b || k.endsWith(',' + b)
    if (inScope && matches(req.filter, e)) send(res, e, wanted)
  }
  res.end()
})

server.add('', (req, res, next) => {
  const k = key(req.dn)
  const parent = entries.get(parentKey(req.dn))
  console.log('add:', String(req.dn))
  if (!parent) return next(new ldap.NoSuchObjectError(String(req.dn)))
  if (entries.has(k)) return next(new ldap.EntryAlreadyExistsError(String(req.dn)))
  const rdn = DN.fromString(String(req.dn)).rdnAt(0)
  const [type, ...rest] = rdn.toString().split('=')
  const value = rdn.toString({ unescaped: true }).slice(type.length + 1)
  // AD writes the naming attribute upper-case: cn=x becomes CN=x.
  const e = { dn: type.toUpperCase() + '=' + rest.join('=') + ',' + parent.dn, attrs: new Map() }
  for (const a of req.attributes) set(e, a.type, a.values.map(text))
  // ldapjs hands attribute and class names over in lower case: give them their schema spelling.
  const classes = get(e, 'objectClass').map(c => names.get(c.toLowerCase()) || c)
  set(e, 'objectClass', classes)
  if (!classes.length) return next(new ldap.ObjectclassViolationError('no objectClass'))
  if (!get(e, type).length) set(e, type, [value])
  if (!get(e, 'name').length) set(e, 'name', [value])
  set(e, 'structuralObjectClass', [classes.filter(c => c.toLowerCase() !== 'top').pop() || 'top'])
  stamp(e)
  entries.set(k, e)
  res.end()
})

server.modify('', (req, res, next) => {
  const e = entries.get(key(req.dn))
  console.log('modify:', String(req.dn))
  if (!e) return next(new ldap.NoSuchObjectError(String(req.dn)))
  for (const c of req.changes) {
    const name = c.modification.type
    const vals = c.modification.values.map(text)
    if (c.operation === 'add') set(e, name, get(e, name).concat(vals))
    else if (c.operation === 'replace') set(e, name, vals)
    else if (vals.length) {
      const drop = vals.map(v => v.toLowerCase())
      set(e, name, get(e, name).filter(v => !drop.includes(v.toLowerCase())))
    } else set(e, name, [])
  }
  stamp(e)
  res.end()
})

server.del('', (req, res, next) => {
  const k = key(req.dn)
  console.log('delete:', String(req.dn))
  if (!entries.has(k)) return next(new ldap.NoSuchObjectError(String(req.dn)))
  for (const e of entries.values()) {
    if (parentKey(e.dn) === k) return next(new ldap.NotAllowedOnNonLeafError(String(req.dn)))
  }
  entries.delete(k)
  res.end()
})

load(path.join(__dirname, 'directory.ldif'))
const port = Number(process.argv[2] || 389)
const host = process.argv[3] || '127.0.0.1'
server.listen(port, host, () => console.log('Active Directory stand-in listening on ' + server.url))
