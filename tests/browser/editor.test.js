// Drives the example page, started by its own start command, in headless Debian Chromium.
const { test, before, after, afterEach } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const path = require('node:path');
const { chromium } = require('playwright-core');

let server, address, browser, page, problems;

before(async () => {
   server = spawn('bash', [path.join(__dirname, '../../example/start.sh')], {
      env: { ...process.env, PORT: process.env.PORT || '18080' }, detached: true, stdio: ['ignore', 'pipe', 'inherit'],
   });
   address = await new Promise((resolve, reject) => {
      let out = '';
      server.stdout.on('data', (d) => { out += d; const m = /http:\S+/.exec(out); if (m) resolve(m[0]); });
      server.on('exit', (code) => reject(new Error('start.sh exited with ' + code)));
   });
   for (let i = 0; i < 120; i++) {
      try { if ((await fetch(address)).ok) break; } catch (e) { }
      await new Promise((r) => setTimeout(r, 500));
   }
   browser = await chromium.launch({
      executablePath: '/usr/bin/chromium',
      args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'],
   });
});

after(async () => {
   if (browser) await browser.close();
   if (server) process.kill(-server.pid, 'SIGTERM');
});

// No script error and no missing file on load or on any click.
afterEach(() => assert.deepStrictEqual(problems, []));

async function open() {
   problems = [];
   page = await browser.newPage();
   page.on('pageerror', (e) => problems.push(e.message));
   page.on('response', (r) => { if (r.status() >= 400) problems.push(r.status() + ' ' + r.url()); });
   await page.goto(address);
}

const surface = () => page.frameLocator('#Editor_Composition').locator('body');
const html = () => surface().evaluate((b) => b.innerHTML);

// Answers the next prompts in turn; null cancels one.
function answer(...values) {
   const handler = (dialog) => {
      const value = values.shift();
      if (!values.length) page.off('dialog', handler);
      return value === null ? dialog.dismiss() : dialog.accept(value);
   };
   page.on('dialog', handler);
}

async function selectAll() {
   await surface().click();
   await page.keyboard.press('Control+A');
}

async function typeNew(text) {
   await selectAll();
   await page.keyboard.type(text);
}

const button = (title) => page.click(`td[title="${title}"]`);

async function post() {
   await Promise.all([page.waitForNavigation(), page.click('#Submit')]);
   return page.textContent('#Posted');
}

test('the initial Text shows in the surface and typed text is posted, raising TextChanged', async () => {
   await open();
   assert.strictEqual(await html(), '<p>欢迎使用 <b>DXTB</b> 编辑器。</p>');
   await typeNew('新的内容');
   assert.strictEqual(await post(), '<p>新的内容</p>');
   assert.strictEqual(await html(), '<p>新的内容</p>');
});

test('a submit with nothing changed raises no TextChanged', async () => {
   await open();
   assert.strictEqual(await post(), '');
});

test('a formatting button formats the selection, and that is what the form posts', async () => {
   await open();
   await typeNew('粗体');
   await selectAll();
   await button('加粗');
   assert.strictEqual(await post(), '<p><b>粗体</b></p>');
});

test('the paragraph-format list formats the block and shows its first entry again', async () => {
   await open();
   await typeNew('标题');
   await page.selectOption('#Editor_formatSelect', '<H1>');
   assert.strictEqual(await html(), '<h1>标题</h1>');
   assert.strictEqual(await page.$eval('#Editor_formatSelect', (s) => s.selectedIndex), 0);
});

test('zoom shows the surface at the chosen percentage', async () => {
   await open();
   await page.selectOption('#Zoom', '150');
   assert.strictEqual(await surface().evaluate((b) => b.style.zoom), '150%');
});

test('link and image ask for an address', async () => {
   await open();
   await selectAll();
   answer('http://example.com/');
   await button('插入超级链接');
   assert.match(await html(), /<a href="http:\/\/example.com\/">欢迎使用 <b>DXTB<\/b> 编辑器。<\/a>/);
   answer('dxtb/images/img.gif');
   await button('插入图片');
   assert.match(await html(), /<img src="dxtb\/images\/img.gif">/);
});

test('a media button embeds the given address', async () => {
   await open();
   await typeNew('');
   answer('dxtb/images/swf.gif');
   await button('插入Flash');
   assert.match(await html(), /<embed src="dxtb\/images\/swf.gif" type="application\/x-shockwave-flash"/);
});

test('colour buttons colour the text and its background', async () => {
   await open();
   await selectAll();
   answer('red');
   await button('字体颜色');
   await selectAll();
   answer('#00ff00');
   await button('字体背景颜色');
   const result = await html();
   assert.match(result, /color="#ff0000"/);
   assert.match(result, /background-color: rgb\(0, 255, 0\)/);
});

test('a table is inserted and rows and columns are added and removed at the caret', async () => {
   await open();
   await typeNew('');
   answer('2', '3');
   await button('插入表格');
   const shape = () => surface().evaluate((b) => [...b.querySelector('table').rows].map((r) => r.cells.length));
   assert.deepStrictEqual(await shape(), [3, 3]);
   await surface().locator('td').first().click();
   await button('插入行');
   assert.deepStrictEqual(await shape(), [3, 3, 3]);
   await button('插入列');
   assert.deepStrictEqual(await shape(), [4, 4, 4]);
   await button('删除行');
   assert.deepStrictEqual(await shape(), [4, 4]);
   await surface().locator('td').last().click();
   await button('删除列');
   assert.deepStrictEqual(await shape(), [3, 3]);
});

test('quote and code wrap the selection', async () => {
   await open();
   await typeNew('引用');
   await selectAll();
   await button('插入引用');
   assert.match(await html(), /<div class="quote">引用<\/div>/);
   await selectAll();
   await button('插入代码');
   assert.match(await html(), /<div class="quote"><div class="code">引用<\/div><\/div>/);
});

test('a special character is inserted at the caret', async () => {
   await open();
   await typeNew('A');
   answer('1');
   await button('插入特殊符号');
   assert.strictEqual(await html(), '<p>A©</p>');
});

test('replace changes the text and never the tags', async () => {
   await open();
   answer('b', 'x');
   await button('替换');
   assert.strictEqual(await html(), '<p>欢迎使用 <b>DXTB</b> 编辑器。</p>');
   answer('DXTB', 'b');
   await button('替换');
   assert.strictEqual(await html(), '<p>欢迎使用 <b>b</b> 编辑器。</p>');
});

test('the code tab shows and posts the source; the design tab renders it again', async () => {
   await open();
   await page.click('#Editor_TabHtml');
   assert.strictEqual(await surface().innerText(), '<p>欢迎使用 <b>DXTB</b> 编辑器。</p>');
   assert.deepStrictEqual(await page.$$eval('#Editor_TabDesign, #Editor_TabHtml', (t) => t.map((e) => e.className)), ['Editor_TabOff', 'Editor_TabOn']);
   await typeNew('<i>源代码</i>');
   await page.click('#Editor_TabDesign');
   assert.strictEqual(await html(), '<i>源代码</i>');
   assert.strictEqual(await page.getAttribute('#Editor_TabDesign', 'class'), 'Editor_TabOn');
   await page.click('#Editor_TabHtml');
   assert.strictEqual(await post(), '<i>源代码</i>');
});

test('the code tab does not open unless canusehtml is 1', async () => {
   await open();
   await page.evaluate(() => { canusehtml = '0'; });
   await page.click('#Editor_TabHtml');
   assert.strictEqual(await html(), '<p>欢迎使用 <b>DXTB</b> 编辑器。</p>');
   assert.strictEqual(await page.getAttribute('#Editor_TabHtml', 'class'), 'Editor_TabOff');
});

test('clean code strips what word processors paste', async () => {
   await open();
   await page.click('#Editor_TabHtml');
   await typeNew('<?xml version="1.0"?><!-- x --><p class="MsoNormal" style="margin:0" lang="EN"><span style="color:red">甲</span><font face="Arial">乙</font><o:p>丙</o:p></p>');
   await page.click('#Editor_TabDesign');
   await button('清理代码');
   assert.strictEqual(await html(), '<p>甲乙丙</p>');
});

test('preview opens a window with the current content', async () => {
   await open();
   const [preview] = await Promise.all([page.waitForEvent('popup'), page.click('#Editor_TabView')]);
   assert.strictEqual(await preview.innerHTML('body'), '<p>欢迎使用 <b>DXTB</b> 编辑器。</p>');
});

test('the size links make the editor taller and shorter, never down to zero', async () => {
   await open();
   const start = await page.$eval('#Editor_Container', (t) => t.offsetHeight);
   // A javascript: link runs after the click returns, so wait for the height it gives.
   const size = async (delta, height) => {
      await page.click(`a[href="javascript:Editor_Size(${delta})"]`);
      if (height) await page.waitForFunction((h) => Editor_Container.offsetHeight == h, height);
   };
   await size(300, start + 300);
   await size(-300, start);
   await size(-300);
   await size(300, start + 300);
});

test('help shows a help text', async () => {
   await open();
   let message;
   page.once('dialog', (dialog) => { message = dialog.message(); return dialog.accept(); });
   await button('帮助');
   assert.match(message, /代码/);
});

test('a cancelled or empty prompt, or a table edit outside a table, changes nothing', async () => {
   await open();
   const start = await html();
   await selectAll();
   answer(null);
   await button('插入超级链接');
   answer('');
   await button('字体颜色');
   answer('2', 'x');
   await button('插入表格');
   await button('插入行');
   await button('删除列');
   assert.strictEqual(await html(), start);
});
